/*
 * Builds StageA's scene objects and queue setup from the level object's StageA child, and routes
 * StageA's clicks and item drops to L000013. The constructor fetches each named child through
 * CreateTriggerObject and gives every cached passer a Passer and a BoxCollider2D. It flags the
 * player with IsMan and passers named "dama" with IsDaMa, then sets each row's capacity, cache,
 * slot positions and the check callbacks supplied by L000013. OnPointerClick and OnItemDragEnded
 * compare their target with these stored objects and call the matching L000013 method.
 */
using UnityEngine;
using System.Collections.Generic;
using DG.Tweening;
using System;
namespace L000013Stage
{
    public class StageA : IStage
    {
        /// <summary>
        /// Taken from the same GameObject the constructor receives, so that object must also carry
        /// L000013.
        /// </summary>
        public L000013 l000013;
        /// <summary>
        /// Prefix for every child path, e.g. "StageA/Bg", and part of the background texture path.
        /// </summary>
        public string name = "StageA";
        public GameObject gameObject;
        public GameObject Bg;
        public GameObject Player;
        public LevelLogic.LineData RowA;
        public LevelLogic.LineData RowB;
        public GameObject Guard;
        public GameObject GongZiGe;
        public GameObject XiaoShiDi;
        public GameObject QiPao_1;
        public GameObject QiPao_2;
        public GameObject Choice;
        public GameObject CaChePasserA;
        public GameObject CaChePasserB;
        public GameObject HuoJi_1;
        public GameObject HuoJi_2;
        public GameObject GongZiGeQiPao_1;
        public GameObject GongZiGeQiPao_2;
        public GameObject Door;


        /// <summary>
        /// The starting capacities 6 and 4 match RowA.Max and RowB.Max.
        /// </summary>
        public List<LevelLogic.Passer> LineAList = new List<LevelLogic.Passer>(6);
        public List<LevelLogic.Passer> LineBList = new List<LevelLogic.Passer>(4);

        /// <summary>
        /// Makes the gongzigechuiniu click grant item B013002 only once.
        /// </summary>
        private bool m_IsGetYuPei;

        public StageA(GameObject blackBoard)
        {
            gameObject = blackBoard.transform.FindChild("StageA").gameObject;
            l000013 = blackBoard.GetComponent<L000013>();
            Bg = l000013.CreateTriggerObject(name + "/Bg", false);
            // Loads every sprite under Level/Common/Texture/Bg_<level id>_StageA and tiles them
            // under Bg.
            Sprite[] spr = Resources.LoadAll<Sprite>("Level/Common/Texture/Bg_" + l000013.levelData.id + "_" + name);

            l000013.DrawTiledTexture(spr, Bg.transform);
            Player = l000013.CreateTriggerObject(name + "/zhujiao", true);
            // IsMan makes LeaveRowACheck and LeaveRowBCheck stop a row when the player reaches the
            // front.
            LevelLogic.Passer passer1 = Player.AddComponent<LevelLogic.Passer>();
            passer1.IsMan = true;
            RowA = l000013.CreateTriggerObject(name + "/Row_1", false).AddComponent<LevelLogic.LineData>();
            RowB = l000013.CreateTriggerObject(name + "/Row_2", false).AddComponent<LevelLogic.LineData>();
            Guard = l000013.CreateTriggerObject(name + "/Guard", false);
            GongZiGe = l000013.CreateTriggerObject(name + "/GongZiGe", true);
            XiaoShiDi = l000013.CreateTriggerObject(name + "/xiaoshidi", true);
            QiPao_1 = l000013.CreateTriggerObject(name + "/QiPao_1", false);
            QiPao_2 = l000013.CreateTriggerObject(name + "/QiPao_2", false);
            Choice = l000013.CreateTriggerObject(name + "/Choice", true);
            CaChePasserA = l000013.CreateTriggerObject(name + "/CaChePasserA", false);
            CaChePasserB = l000013.CreateTriggerObject(name + "/CaChePasserB", false);
            HuoJi_1 = l000013.CreateTriggerObject(name + "/huoji_1", true);
            HuoJi_2 = l000013.CreateTriggerObject(name + "/huoji_2", true);
            GongZiGeQiPao_1 = l000013.CreateTriggerObject(name + "/GongZiGeQiPao_1", false);
            GongZiGeQiPao_2 = l000013.CreateTriggerObject(name + "/GongZiGeQiPao_2", false);
            Door = l000013.CreateTriggerObject(name + "/Door", true);

            // Each cache child is fetched by its own path. A child named "dama" gets IsDaMa, which
            // makes InsertRowCheck fail the level.
            for (int i = 0; i < CaChePasserA.transform.childCount; i++)
            {
                GameObject temp = l000013.CreateTriggerObject(name + "/CaChePasserA/" + CaChePasserA.transform.GetChild(i).gameObject.name, true);
                temp.AddComponent<LevelLogic.Passer>();
                temp.AddComponent<BoxCollider2D>();
                if (temp.name == "dama")
                {
                    temp.GetComponent<LevelLogic.Passer>().IsDaMa = true;
                }
            }
            for (int i = 0; i < CaChePasserB.transform.childCount; i++)
            {
                GameObject temp = l000013.CreateTriggerObject(name + "/CaChePasserB/" + CaChePasserB.transform.GetChild(i).gameObject.name, true);
                temp.AddComponent<LevelLogic.Passer>();
                temp.AddComponent<BoxCollider2D>();
                if (temp.name == "dama")
                {
                    temp.GetComponent<LevelLogic.Passer>().IsDaMa = true;
                }
            }

            // Max matches the six slots below; L000013 fills the row to Max - 2 at start.
            RowA.Max = 6;
            RowA.PasserCache = CaChePasserA;
            // Leave checks are row-specific so each row pauses its own flag and uses its own
            // callout; both rows share InsertRowCheck.
            RowA.LeaveRowCheckHandler += new LevelLogic.LineData.PasserChangeCheckDelegate(l000013.LeaveRowACheck);
            RowA.InsertRowCheckHandler += new LevelLogic.LineData.PasserChangeCheckDelegate(l000013.InsertRowCheck);
            // Slot offsets for RowA, one per place, up to Max.
            RowA.passerPosList = new Vector3[]{
                new Vector3(0,0,0),
                new Vector3(0.6f,-0.8f,0),
                new Vector3(-0.2f,-1.46f,0),
                new Vector3(-0.4f,-1.97f,0),
                new Vector3(0.25f,-2.36f,0),
                new Vector3(0.21f,-2.79f,0),
            };
            RowB.Max = 4;
            RowB.PasserCache = CaChePasserB;
            RowB.LeaveRowCheckHandler += new LevelLogic.LineData.PasserChangeCheckDelegate(l000013.LeaveRowBCheck);
            RowB.InsertRowCheckHandler += new LevelLogic.LineData.PasserChangeCheckDelegate(l000013.InsertRowCheck);
            RowB.passerPosList = new Vector3[]{
                 new Vector3(0.17f,-0.7f,0),
                 new Vector3(0.41f,-1.06f,0),
                 new Vector3(0.16f,-1.73f,0),
                 new Vector3(0.43f,-2.46f,0),
            };
        }



        public void OnPointerClick(GameObject target)
        {
            // The player check and the two row loops run independently of the else-if chain below,
            // so one click can match a row and the chain. The row loops match only direct children
            // of the row objects.
            if (target == Player)
            {
                ToolTip.Instance.ShowToolTip("T013006", UITPTYPE.TALK, Player, "人真多啊，得赶紧排队，不然换不到银子了！", 0.3f, 3f);
            }
            for (int i = 0; i < RowA.transform.childCount; i++)
            {
                if (target == RowA.transform.GetChild(i).gameObject)
                {
                    SoundManager.instance.PlaySound("sfx/Sound/L000013/插入队列音效");
                    l000013.PlayerJoinRowA(target);
                    break;
                }
            }
            for (int i = 0; i < RowB.transform.childCount; i++)
            {
                if (target == RowB.transform.GetChild(i).gameObject)
                {
                    SoundManager.instance.PlaySound("sfx/Sound/L000013/插入队列音效");
                    l000013.PlayerJoinRowB(target);
                    break;
                }
            }
            //关闭choice
            if (target == Choice.transform.FindChild("GiveUp").gameObject)
            {
                l000013.GiveUp();
            }
            //插入队列
            else if (target == Choice.transform.FindChild("Tangle").gameObject)
            {
                l000013.Tangle();
            }
            //点击公子哥1
            else if (target == GongZiGe.transform.FindChild("gongzige").gameObject)
            {

                SoundManager.instance.PlaySound("sfx/Sound/L000013/错误的时机点击公子的音效");
                l000013.StopGongZiGeTalk();
            }
            //点击公子哥2
            else if (target == GongZiGe.transform.FindChild("gongzigechuiniu").gameObject)
            {
                // The bonus click only counts while gongzigechuiniu is shown; its 0.3 s window is
                // set by GongZiGeHigh.
                if (!m_IsGetYuPei)
                {
                    SoundManager.instance.PlaySound("sfx/Sound/L000013/正确时机点击公子");
                    l000013.OnItemClickCallback(new ItemVO(l000013.levelData.allItemDic["B013002"], 1));
                    m_IsGetYuPei = true;
                }
            } //Door
            else if (target == Door)
            {
                // ChangeStage runs the callback that sets curStageName to "StageB". That hides
                // StageA and stops Update's timers.
                l000013.ChangeStage(() =>
                {
                    l000013.curStageName = "StageB";
                    SoundManager.instance.PlaySound("sfx/Sound/L000013/进入另一个房间音效");
                });
            }
            else if (target == XiaoShiDi)
            {
                SoundManager.instance.PlaySound("sfx/Sound/L000013/小师弟哭声");
                ToolTip.Instance.ShowToolTip("T013007", UITPTYPE.TALK, XiaoShiDi, "小强 小强你怎么了小强，我不能失去你啊！", 0, 3f);
            }
        }


        public bool OnItemDragEnded(List<GameObject> colliderList, GameObject dragTarget)
        {
            // The result is false in every case.
            bool IsRight = false;
            if (colliderList.Contains(HuoJi_1))
            {
                // A drop at HuoJi_1 counts only for item B013001, with the player's Order at -1,
                // while the player is in row A.
                if (dragTarget.GetComponent<UIDragItem>().itemVO.itemId == "B013001" && Player.GetComponent<LevelLogic.Passer>().Order == -1 && l000013.m_isPlayerJoinRowA)
                {
                    l000013.PlayerGaveYinPiaoToHuoJiA();
                    SoundManager.instance.PlaySound("sfx/Sound/L000013/交出或者获得银票");
                }
            }
            if (colliderList.Contains(HuoJi_2))
            {
                // Row B also requires the choice to be hidden; otherwise a second drop would
                // reopen the exchange while GiveUp/Tangle is pending.
                if (dragTarget.GetComponent<UIDragItem>().itemVO.itemId == "B013001" && Player.GetComponent<LevelLogic.Passer>().Order == -1 && l000013.m_isPlayerJoinRowB && !l000013.isChoiceUIShow)
                {
                    SoundManager.instance.PlaySound("sfx/Sound/L000013/交出或者获得银票");
                    l000013.PlayerGaveYinPiaoToHuoJiB();
                }
            }
            return IsRight;
        }







    }


}
