/*
 * Holds the first scene of this level, which turns item drops into new items through two crafting
 * spots. Dropping three accepted items on ShiJiu yields B021009. Filling Wan yields B021003 or
 * B021004, depending on whether B021001 went in last. Guo hands out B021002 and takes it back, and
 * the potion ids B021004 and B021003 are finally used on NvXia. Click and drop state lives in
 * private counters and flags that persist across stage changes, so progress made in StageB (items
 * B021001, B021006–B021008) carries over.
 */
using UnityEngine;
using DG.Tweening;
using System.Collections.Generic;
using System.Linq;


namespace L000021Stage
{
    public class StageA : IStage
    {
        public string name = "StageA";

        public L000021 l000021;

        public GameObject gameObject;

        public GameObject Bg;

        public GameObject Player;

        public GameObject Player_DaoJiu;

        public GameObject NvXia;

        public GameObject Wan;

        public GameObject ShiJiu;

        public GameObject Guo;

        public GameObject QiPao;

        /// <summary>
        /// 未药化后
        /// </summary>
        public GameObject WeiYao;

        /// <summary>
        /// 未药化死亡后
        /// </summary>
        public GameObject WeiYao_Die;

        /// <summary>
        /// 未药话活着
        /// </summary>
        public GameObject WeiYao_Live;

        public GameObject Water;

        public GameObject Export;

        public GameObject ZhiZhuA;

        public GameObject ZhiZhuB;



        /// <summary>
        /// Finds the StageA child under the blackboard and takes the L000021 component from the
        /// same object. It then builds every trigger object through that component. The background
        /// sprites are loaded from a path made of the level id and the stage name, then tiled onto
        /// Bg.
        /// </summary>
        public StageA(GameObject blackBoard)
        {
            this.gameObject = blackBoard.transform.FindChild("StageA").gameObject;
            this.l000021 = blackBoard.GetComponent<L000021>();
            Bg = l000021.CreateTriggerObject("StageA" + "/Bg", false, null);
            var _bgSpr = Resources.LoadAll<Sprite>("Level/Common/Texture/Bg_" + l000021.levelData.id + "_" + "StageA");
            this.l000021.DrawTiledTexture(_bgSpr, this.Bg.transform, false);
            Player = l000021.CreateTriggerObject("StageA" + "/zhujiao", true, null);
            Player_DaoJiu = l000021.CreateTriggerObject("StageA" + "/zhujiaodaojiu", false, null);
            NvXia = l000021.CreateTriggerObject("StageA" + "/nvxia", true, null);
            Wan = l000021.CreateTriggerObject("StageA" + "/wan", true, null);
            ShiJiu = l000021.CreateTriggerObject("StageA" + "/yaodao", true, null);
            Guo = l000021.CreateTriggerObject("StageA" + "/guo", true, null);
            QiPao = l000021.CreateTriggerObject("StageA" + "/yaoqipao", false, null);
            WeiYao = l000021.CreateTriggerObject("StageA" + "/weiyao", false, null);
            WeiYao_Die = l000021.CreateTriggerObject("StageA" + "/weiyao_die", false, null);
            WeiYao_Live = l000021.CreateTriggerObject("StageA" + "/weiyao_live", false, null);
            Water = l000021.CreateTriggerObject("StageA" + "/branchwater", true, new ItemVO(l000021.levelData.allItemDic["B021002"], 1));
            Export = l000021.CreateTriggerObject("StageA" + "/Export", true, null);
            ZhiZhuA = l000021.CreateTriggerObject("StageA" + "/zhizhu_1", true, null);
            ZhiZhuB = l000021.CreateTriggerObject("StageA" + "/zhizhu_2", true, null);

        }

        /// <summary>
        /// Dispatches on the identity of the clicked object, so a target that matches none of these
        /// branches does nothing.
        /// </summary>
        public void OnPointerClick(GameObject target)
        {
            if (target == NvXia)
            {
                l000021.NeverTouchGirl();
            }
            else if (target == Player)
            {
                ToolTip.Instance.ShowToolTip("T021001", UITPTYPE.THINK, Player, "亲亲小妹妹，我就是裤子当了，也要救你", 0, 1);
            }
            else if (target == Guo)
            {
                // m_IsGetWater blocks a second pickup until B021002 is dropped back on Guo, which
                // clears the flag in OnItemDragEnded.
                if (!m_IsGetWater)
                {
                    SoundManager.instance.PlaySound("sfx/Sound/L000021/获得与付出水");
                    this.l000021.OnItemClickCallback(new ItemVO(l000021.levelData.allItemDic["B021002"], 1));
                    m_IsGetWater = true;
                }

            }
            else if (target == Export)
            {
                // The callback only sets curStageName; the actual switch is performed by
                // ChangeStage.
                l000021.ChangeStage(() =>
                {
                    l000021.curStageName = "StageB";
                });
            }
            else if (target == ZhiZhuA || target == ZhiZhuB)
            {
                ToolTip.Instance.ShowToolTip("T021002", UITPTYPE.THINK, target, "充满剧毒的蜘蛛，不知道被咬之后能否成为蜘蛛侠。", 0, 1);
            }
        }


        /// <summary>
        /// 放了几次石臼
        /// </summary>
        private int m_PutShiJiuNum = 0;

        private bool m_IsPutWater;

        private bool m_IsPutPowder;

        private bool m_IsPutWine;

        private bool m_IsGetPoison;

        private bool m_IsGetAntidote;

        private bool m_IsGetWater;

        public int PutWineIndex = 0;

        public int PutToWanStep;

        /// <summary>
        /// 倒到碗的顺序
        /// </summary>
        public List<string> PutToWanList = new List<string>();

        /// <summary>
        /// 拖动道具到此结束的方法
        /// </summary>
        /// <param name="colliderList">碰撞集合</param>
        public bool OnItemDragEnded(List<GameObject> colliderList, GameObject dragTarget)
        {
            var result = false;
            if (colliderList.Contains(ShiJiu))
            {
                // The three accepted ids run identical branches: start the MoYao animation, reset
                // it after a delay of 1, and count the drop.
                if (dragTarget.GetComponent<UIDragItem>().itemVO.itemId == "B021006")
                {
                    this.ShiJiu.GetComponent<Animator>().SetBool("MoYao", true);
                    SoundManager.instance.PlaySound("sfx/Sound/L000021/喝水");
                    this.l000021.DelayToExecute(1, () =>
                     {
                         this.ShiJiu.GetComponent<Animator>().SetBool("MoYao", false);

                     });
                    result = true;
                    // The counter counts accepted drops, not distinct ids, so the same id dropped
                    // three times also reaches 3.
                    m_PutShiJiuNum++;

                }
                else if (dragTarget.GetComponent<UIDragItem>().itemVO.itemId == "B021007")
                {
                    this.ShiJiu.GetComponent<Animator>().SetBool("MoYao", true);
                    SoundManager.instance.PlaySound("sfx/Sound/L000021/喝水");
                    this.l000021.DelayToExecute(1, () =>
                    {
                        this.ShiJiu.GetComponent<Animator>().SetBool("MoYao", false);

                    });
                    result = true;
                    m_PutShiJiuNum++;
                }
                else if (dragTarget.GetComponent<UIDragItem>().itemVO.itemId == "B021008")
                {
                    this.ShiJiu.GetComponent<Animator>().SetBool("MoYao", true);
                    SoundManager.instance.PlaySound("sfx/Sound/L000021/喝水");
                    this.l000021.DelayToExecute(1, () =>
                    {
                        this.ShiJiu.GetComponent<Animator>().SetBool("MoYao", false);

                    });
                    result = true;
                    m_PutShiJiuNum++;
                }
                else
                {
                    this.l000021.LuanFangDongXi("亲，石臼里不能乱放东西！");
                }

                // Checked after every drop on ShiJiu, including rejected ones. The reward is
                // delayed by 1, the same delay as the animation reset.
                if (m_PutShiJiuNum == 3)
                {
                    this.l000021.DelayToExecute(1, () =>
                      {
                          SoundManager.instance.PlaySound("sfx/Sound/L000021/获得物品");
                          this.l000021.OnItemClickCallback(new ItemVO(l000021.levelData.allItemDic["B021009"], 1));
                      });
                }
            }
            else if (colliderList.Contains(Guo))
            {
                // The sound plays before the item check, so it is heard even when the drop is
                // rejected.
                SoundManager.instance.PlaySound("sfx/Sound/L000021/获得与付出水");
                if (dragTarget.GetComponent<UIDragItem>().itemVO.itemId == "B021002")
                {
                    // Returning B021002 clears the flag, so clicking Guo hands it out again.
                    m_IsGetWater = false;
                    result = true;

                }
                else
                {
                    this.l000021.LuanFangDongXi("亲，锅是用来烧水喝的！");
                }
            }
            else if (colliderList.Contains(Wan))
            {
                // Wan records each accepted drop in PutToWanList and decides the result from its
                // count. Without B021001 the second drop completes it; with B021001 the third drop
                // completes it. Example: B021009 then B021002 gives count 2 with no B021001, so
                // B021004 is granted.
                if (dragTarget.GetComponent<UIDragItem>().itemVO.itemId == "B021009")
                {
                    result = true;
                    m_IsPutPowder = true;

                    PutToWanList.Add("B021009");
                    SoundManager.instance.PlaySound("sfx/Sound/L000021/药水煮好的声音");
                    // Example: B021001, then B021002, then B021009. The third drop gives count 3
                    // and the list contains B021001, so B021004 is granted.
                    if (PutToWanList.Contains("B021001") && PutToWanList.Count == 3)
                    {
                        SoundManager.instance.PlaySound("sfx/Sound/L000021/获得药水");
                        this.l000021.OnItemClickCallback(new ItemVO(l000021.levelData.allItemDic["B021004"], 1));

                    }
                    else if (!PutToWanList.Contains("B021001") && PutToWanList.Count == 2)
                    {
                        SoundManager.instance.PlaySound("sfx/Sound/L000021/获得药水");
                        this.l000021.OnItemClickCallback(new ItemVO(l000021.levelData.allItemDic["B021004"], 1));

                    }
                }
                else if (dragTarget.GetComponent<UIDragItem>().itemVO.itemId == "B021001")
                {
                    // B021001 is accepted only once. A repeat drop is neither added nor accepted,
                    // and the method returns false.
                    if (!m_IsPutWine)
                    {

                        SoundManager.instance.PlaySound("sfx/Sound/L000021/获得与付出水");

                        this.l000021.PlayerDaoJiuAnim();

                        m_IsPutWine = true;

                        result = true;
                        PutToWanList.Add("B021001");
                        // Here B021001 is the newest entry, so count 3 means it went in last.
                        // Example: B021009 and B021002 (already granting B021004), then B021001,
                        // grants B021003 instead.
                        if (PutToWanList.Count == 3)
                        {
                            SoundManager.instance.PlaySound("sfx/Sound/L000021/获得药水");
                            this.l000021.OnItemClickCallback(new ItemVO(l000021.levelData.allItemDic["B021003"], 1));

                        }

                    }
                }
                else if (dragTarget.GetComponent<UIDragItem>().itemVO.itemId == "B021002")
                {
                    result = true;
                    SoundManager.instance.PlaySound("sfx/Sound/L000021/获得与付出水");

                    // Same count rule as the B021009 branch above, so the two can arrive in either
                    // order.
                    m_IsPutWater = true;

                    PutToWanList.Add("B021002");
                    if (PutToWanList.Contains("B021001") && PutToWanList.Count == 3)
                    {
                        SoundManager.instance.PlaySound("sfx/Sound/L000021/获得药水");
                        this.l000021.OnItemClickCallback(new ItemVO(l000021.levelData.allItemDic["B021004"], 1));

                    }
                    else if (!PutToWanList.Contains("B021001") && PutToWanList.Count == 2)
                    {
                        SoundManager.instance.PlaySound("sfx/Sound/L000021/获得药水");
                        this.l000021.OnItemClickCallback(new ItemVO(l000021.levelData.allItemDic["B021004"], 1));

                    }
                }
            }
            else if (colliderList.Contains(NvXia))
            {
                // B021004 calls WeiYao(false) and B021003 calls WeiYao(true); any other item is
                // rejected without a message.
                if (dragTarget.GetComponent<UIDragItem>().itemVO.itemId == "B021004")
                {
                    result = true;
                    this.l000021.WeiYao(false);

                }
                else if (dragTarget.GetComponent<UIDragItem>().itemVO.itemId == "B021003")
                {
                    result = true;
                    this.l000021.WeiYao(true);
                }
            }
            return result;
        }


    }


}
