/*
 * Holds the first stage's scene objects and puzzle state, and answers the clicks and drops L000008
 * forwards while this stage is active. Lighting LaZhu1, LaZhu2 and LaZhu3 with item B008001 in
 * that order reveals HeiDong and lightens BlackMask step by step; a wrong order puts all three
 * out. HeiDong leads to StageB if LingDang was clicked first, and to the guard loss otherwise.
 * Dropping B008004 on ShuJiGuanArea sets isJiguanFengZhu, which L000008 reads once B008005 is
 * dropped on Player.
 */
using DG.Tweening;
using System;
using System.Collections.Generic;
using UnityEngine;

namespace L000008Stage
{
    /// <summary>
    /// A舞台显示时进行的逻辑
    /// </summary>
    public class StageA : IStage
    {
        public string name = "StageA";
        public L000008 l000008;
        public GameObject gameObject;
        public GameObject Bg;
        public GameObject LaZhu1;
        public GameObject LaZhu2;
        public GameObject LaZhu3;
        public GameObject HuoZheZi;
        public GameObject GuaHua;
        public GameObject GuaHuaZhou;
        public GameObject LingDang;
        public GameObject HeiDong;
        public GameObject Shu;
        public GameObject ShuJiGuan;
        public GameObject Player;
        public GameObject ShuJiGuanArea;
        public GameObject Guard;
        public GameObject FoXiang;
        public GameObject HuaGang;
        private GameObject BlackMask;

        /// <summary>
        /// Counts the candles lit in the current attempt, from 0 to 3; it indexes both dianLaZhu
        /// and lights.
        /// </summary>
        private int dianLaZhuCount = 0;
        /// <summary>
        /// Holds the names of lit candles in lighting order, checked against LaZhu1, LaZhu2, LaZhu3
        /// once three are lit.
        /// </summary>
        string[] dianLaZhu = new string[3];
        /// <summary>
        /// BlackMask alpha per lit count: 0 lit gives 0.7, 1 gives 0.5, 2 gives 0.3, and a correct
        /// third gives 0.
        /// </summary>
        float[] lights = { 0.7f, 0.5f, 0.3f, 0f };
        /// <summary>
        /// The looping burn sound starts with the first lit candle and is removed only when a wrong
        /// order resets the candles.
        /// </summary>
        private AudioSource fire;
        private bool isLingDangGet = false;
        public bool isJiguanFengZhu = false;//是否骆驼王冠已经封住机关口

        public StageA(GameObject blackBoard)
        {
            // The stage root is the child named StageA of the shared level object;
            // L000008.curStageName toggles its active state.
            gameObject = blackBoard.transform.FindChild("StageA").gameObject;

            l000008 = blackBoard.GetComponent<L000008>();
            Bg = l000008.CreateTriggerObject("StageA/Bg", false);
            LaZhu1 = l000008.CreateTriggerObject("StageA/LaZhu1");
            LaZhu2 = l000008.CreateTriggerObject("StageA/LaZhu2");
            LaZhu3 = l000008.CreateTriggerObject("StageA/LaZhu3");
            // Objects created with an ItemVO take their data from levelData.allItemDic, so ids
            // B008001 to B008004 must exist there.
            HuoZheZi = l000008.CreateTriggerObject("StageA/HuoZheZi", true, new ItemVO(l000008.levelData.allItemDic["B008001"], 1));
            GuaHua = l000008.CreateTriggerObject("StageA/GuaHua");
            GuaHuaZhou = l000008.CreateTriggerObject("StageA/GuaHuaZhou", true, new ItemVO(l000008.levelData.allItemDic["B008002"], 1));
            LingDang = l000008.CreateTriggerObject("StageA/LingDang", true, new ItemVO(l000008.levelData.allItemDic["B008003"], 1));
            HeiDong = l000008.CreateTriggerObject("StageA/HeiDong");
            Shu = l000008.CreateTriggerObject("StageA/Shu", true, new ItemVO(l000008.levelData.allItemDic["B008004"], 1));
            Player = l000008.CreateTriggerObject("StageA/Player");
            ShuJiGuan = l000008.CreateTriggerObject("StageA/ShuJiGuan", false);
            Guard = l000008.CreateTriggerObject("StageA/Guard", false);
            ShuJiGuanArea = l000008.CreateTriggerObject("StageA/ShuJiGuanArea");
            FoXiang = l000008.CreateTriggerObject("StageA/FoXiang");
            HuaGang = l000008.CreateTriggerObject("StageA/HuaGang");
            BlackMask = l000008.CreateTriggerObject("StageA/BlackMask", false);

            Sprite[] bgSprite = Resources.LoadAll<Sprite>("Level/Common/Texture/Bg_" + l000008.levelData.id + "_" + name);
            l000008.DrawTiledTexture(bgSprite, Bg.transform);

            // These start hidden. GuaHuaZhou appears when GuaHua is clicked, HeiDong when the
            // candles are lit in order, and ShuJiGuan when B008004 is dropped.
            GuaHuaZhou.SetActive(false);
            HeiDong.SetActive(false);
            ShuJiGuan.SetActive(false);
        }

        public void OnPointerClick(GameObject target)
        {
            if (target == GuaHua)
            {
                GuaHua.SetActive(false);
                GuaHuaZhou.SetActive(true);
            }
            else if (target == HuoZheZi)
            {
                SoundManager.instance.PlaySound("sfx/Sound/L000008/捡起火折子", false);
            }
            else if (target == HeiDong)
            {
                if (isLingDangGet)
                {
                    SoundManager.instance.PlaySound("sfx/Sound/L000008/铃铛声", false);
                    // Switching stage hides this stage's root and shows StageB's.
                    l000008.curStageName = "StageB";
                }
                else
                {
                    // Clicking HeiDong before LingDang ends the level through the guard sequence.
                    l000008.GuardFindPlayer();
                }
            }
            else if (target == LingDang)
            {
                // Any click on LingDang sets this flag, and nothing clears it.
                isLingDangGet = true;
            }
            else if (target == FoXiang)
            {
                ToolTip.Instance.ShowToolTip("T008002", UITPTYPE.TALK, FoXiang, "这尊三藏佛像大的不像样，它为什么这么大呢，它背后肯定隐藏着大咪咪。", 0f, 2f);
            }
            else if (target == HuaGang)
            {
                ToolTip.Instance.ShowToolTip("T008003", UITPTYPE.TALK, HuaGang, "里面有好多国风水墨画啊，发财了。", 0f, 2f);
            }
            else if (target == LaZhu1)
            {
                // The hint shows only while the candle's huo child is inactive, that is, while the
                // candle is unlit.
                if (!LaZhu1.transform.FindChild("huo").gameObject.activeInHierarchy)
                {
                    ToolTip.Instance.ShowToolTip("T008004", UITPTYPE.TALK, LaZhu1, "好像可以被点燃。", 0f, 1f);
                }
            }
            else if (target == LaZhu2)
            {
                if (!LaZhu2.transform.FindChild("huo").gameObject.activeInHierarchy)
                {
                    ToolTip.Instance.ShowToolTip("T008005", UITPTYPE.TALK, LaZhu2, "好像可以被点燃。", 0f, 1f);
                }
            }
            else if (target == LaZhu3)
            {
                if (!LaZhu3.transform.FindChild("huo").gameObject.activeInHierarchy)
                {
                    ToolTip.Instance.ShowToolTip("T008006", UITPTYPE.TALK, LaZhu3, "好像可以被点燃。", 0f, 1f);
                }
            }
        }

        /// <summary>
        /// 是否消费掉此次拖动
        /// true: 表示此次Drag由舞台自己处理
        /// false:表示舞台不会处理，drag后面继续处理
        /// </summary>
        public bool OnItemDragEnded(List<GameObject> colliderList, GameObject dragTarget)
        {
            bool result = false;

            // When a drop touches several candles, only the first of LaZhu1, LaZhu2, LaZhu3 found
            // in the list is affected.
            if (colliderList.Contains(LaZhu1) || colliderList.Contains(LaZhu2) || colliderList.Contains(LaZhu3))
            {
                GameObject laZhu = null;

                if (colliderList.Contains(LaZhu1))
                    laZhu = LaZhu1;
                else if (colliderList.Contains(LaZhu2))
                    laZhu = LaZhu2;
                else if (colliderList.Contains(LaZhu3))
                    laZhu = LaZhu3;

                // The sound plays for any item dropped on a candle, even one that does not light
                // it.
                SoundManager.instance.PlaySound("sfx/Sound/L000008/火折子点火音效", false);

                // Only B008001 lights a candle, and a burning candle is skipped, so no candle is
                // counted twice.
                if (dragTarget.GetComponent<UIDragItem>().itemVO.itemId == "B008001" && !laZhu.transform.FindChild("huo").gameObject.activeSelf)
                {
                    laZhu.transform.FindChild("huo").gameObject.SetActive(true);
                    laZhu.GetComponent<Animation>().Play("guang");
                    laZhu.transform.FindChild("g").gameObject.SetActive(true);

                    dianLaZhu[dianLaZhuCount] = laZhu.name;
                    dianLaZhuCount++;

                    if (fire == null && dianLaZhuCount > 0)
                    {
                        fire = SoundManager.instance.PlaySound("sfx/Sound/L000008/燃烧的声音", true);
                    }

                    if (dianLaZhuCount == 3)
                    {
                        // Example: lighting 2, 1, 3 records LaZhu2, LaZhu1, LaZhu3, which fails
                        // this test and resets. Lighting 1, 2, 3 shows HeiDong and GuaHua's
                        // yinying child.
                        if (dianLaZhu[0] == LaZhu1.name && dianLaZhu[1] == LaZhu2.name && dianLaZhu[2] == LaZhu3.name)
                        {
                            HeiDong.SetActive(true);
                            GuaHua.transform.FindChild("yinying").gameObject.SetActive(true);
                        }
                        else
                        {
                            SoundManager.instance.RemoveSound(fire);
                            fire = null;

                            LaZhu1.transform.FindChild("huo").gameObject.SetActive(false);
                            LaZhu2.transform.FindChild("huo").gameObject.SetActive(false);
                            LaZhu3.transform.FindChild("huo").gameObject.SetActive(false);

                            LaZhu1.GetComponent<Animation>().Stop("guang");
                            LaZhu1.transform.FindChild("g").gameObject.SetActive(false);
                            LaZhu2.GetComponent<Animation>().Stop("guang");
                            LaZhu2.transform.FindChild("g").gameObject.SetActive(false);
                            LaZhu3.GetComponent<Animation>().Stop("guang");
                            LaZhu3.transform.FindChild("g").gameObject.SetActive(false);
                            // After a reset the count is 0, so the mask below returns to alpha
                            // 0.7. After success the count stays at 3.
                            dianLaZhuCount = 0;
                        }
                    }

                    BlackMask.GetComponent<SpriteRenderer>().color = new Color(0, 0, 0, lights[dianLaZhuCount]);
                }
            }
            else if (colliderList.Contains(ShuJiGuanArea))
            {
                if (dragTarget.GetComponent<UIDragItem>().itemVO.itemId == "B008004")
                {
                    ShuJiGuan.SetActive(true);
                    isJiguanFengZhu = true;
                    // Returning true tells the caller this stage consumed the drag; candle drops
                    // leave result false.
                    result = true;
                }
            }
            else if (colliderList.Contains(Player))
            {
                if (dragTarget.GetComponent<UIDragItem>().itemVO.itemId == "B008005")
                {
                    // B008005 is the item that StageB's BaoShi carries; dropping it on Player
                    // starts the ending in L000008.
                    l000008.PlayerGetBaoShi();
                    result = true;
                }
            }

            return result;
        }



    }

}
