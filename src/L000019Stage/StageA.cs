/*
 * Builds the ground-floor scene from the children of the blackboard's "StageA" object and turns
 * clicks and item drops there into changes on the shared L000019 component. The constructor must
 * run first, because every handler compares its target against the objects it creates. Picking a
 * menu button sets PlayerWork and IsStartToWork, and those values decide how later clicks on
 * XiaoEr and the coin item B019004 dropped on XiaoEr are handled. Progress is kept on l000019,
 * such as CaiIndex, HasBeenPaidCastNum and IsGetFeiBiao, so it is shared with StageB and the other
 * methods that read those fields.
 */
using UnityEngine;
using System.Collections.Generic;
using DG.Tweening;

namespace L000019Stage
{
    public class StageA : IStage
    {
        /// <summary>
        /// Taken from the blackboard in the constructor; all handlers read and write game state
        /// through it rather than through fields of this class.
        /// </summary>
        public L000019 l000019;

        public GameObject gameObject;
        public GameObject Bg;
        public GameObject Upstairs;
        public GameObject Player;
        public GameObject QingNian;
        public GameObject LaoRen;
        public GameObject NvHai;
        public GameObject XiaoEr;
        public GameObject PlayerSite;
        public GameObject AllLeave;
        public GameObject QingNianLeave;
        public GameObject Menus;
        public GameObject Bird;//小鸟

        /// <summary>
        /// Only read in the XiaoEr branch; this class never assigns it.
        /// </summary>
        public bool IsGetToPlace;
        /// <summary>
        /// Set once the material item is handed over, and never reset here, so one StageA instance
        /// hands it over at most once.
        /// </summary>
        public bool isGetCai;//接过材料

        /// <summary>
        /// Used as a path prefix, so "StageA/Bg" names the child, and as part of the background
        /// sprite path "Level/Common/Texture/Bg_&lt;level id&gt;_StageA".
        /// </summary>
        public string name = "StageA";

        /// <summary>
        /// Each of these pairs holds the same points in reverse order, so a path and its return
        /// trip cover the same route.
        /// </summary>
        public Vector3[] m_WayPoints = new Vector3[] { new Vector3(2.68f, -1.32f, -3f), new Vector3(2.35f, 3.4f, -3f), new Vector3(-4.76f, 3.8f, -1f), new Vector3(-9.3f, 6.11f, -3f) };
        public Vector3[] m_WayPoints_1 = new Vector3[] { new Vector3(-9.3f, 6.11f, -3f), new Vector3(-4.76f, 3.8f, -1f), new Vector3(2.35f, 3.4f, -3f), new Vector3(2.68f, -1.32f, -3f) };
        public Vector3[] m_WayPoints_2 = new Vector3[] { new Vector3(-9.3f, 6.11f, -3f), new Vector3(-4.76f, 3.8f, -1f), new Vector3(-2.1f, 3.82f, -3f), new Vector3(-1.78f, -0f, -3f) };
        public Vector3[] m_WayPoints_3 = new Vector3[] { new Vector3(-1.78f, -0f, -3f), new Vector3(-2.1f, 3.82f, -3f), new Vector3(-4.76f, 3.8f, -1f), new Vector3(-9.3f, 6.11f, -3f) };

        public StageA(GameObject blackBoard)
        {

            gameObject = blackBoard.transform.FindChild("StageA").gameObject;
            l000019 = blackBoard.GetComponent<L000019>();
            // Bg must exist before the tiled sprites are drawn, because its transform is passed to
            // DrawTiledTexture.
            Bg = l000019.CreateTriggerObject(name + "/Bg", false);

            Sprite[] bgTiled = Resources.LoadAll<Sprite>("Level/Common/Texture/Bg_" + l000019.levelData.id + "_" + name);
            l000019.DrawTiledTexture(bgTiled, Bg.transform, true);

            Upstairs = l000019.CreateTriggerObject(name + "/Upstairs");
            Player = l000019.CreateTriggerObject(name + "/Player");

            QingNian = l000019.CreateTriggerObject(name + "/QingNian");
            LaoRen = l000019.CreateTriggerObject(name + "/LaoRen");
            NvHai = l000019.CreateTriggerObject(name + "/nvhai");
            XiaoEr = l000019.CreateTriggerObject(name + "/xiaoer");
            PlayerSite = l000019.CreateTriggerObject(name + "/zhujiaozuozhe");
            AllLeave = l000019.CreateTriggerObject(name + "/AllLeave");
            QingNianLeave = l000019.CreateTriggerObject(name + "/QingNian_Leave");
            Menus = l000019.CreateTriggerObject(name + "/Menu");
            Bird = l000019.CreateTriggerObject(name + "/xiaoniao");
        }
        /// <summary>
        /// A single if/else chain, so only the first matching branch runs for a click; the menu
        /// buttons are looked up by child name each time a click reaches them.
        /// </summary>
        public void OnPointerClick(GameObject target)
        {
            if (target == Upstairs)
            {
                l000019.ChangeStage(delegate
                {
                    l000019.curStageName = "StageB";
                });
            }                
            else if (target == XiaoEr)//点击店小二
            {
                // Before any work has started and while the role is not 1, clicking XiaoEr opens
                // the menu; a role of 1 with work not started, or any other role with work
                // started, matches neither branch and does nothing.
                if (l000019.PlayerWork != 1 && !l000019.IsStartToWork)
                {
                    SoundManager.instance.PlaySound("sfx/Sound/L000019/店小二", false);
                    // Turning the menu off and then on makes it go through disable and enable
                    // again, even if it was already showing.
                    Menus.SetActive(false);
                    Menus.SetActive(true);
                }
                else if (l000019.PlayerWork == 1 && l000019.IsStartToWork)
                {
                    if (l000019.CaiIndex > 0 && IsGetToPlace && !isGetCai)//如果收到了材料及店小二未向主角讨取
                    {
                        SoundManager.instance.PlaySound("sfx/Sound/L000019/获得与交出任务道具", false);
                        // The key is built from CaiIndex, so CaiIndex 2 gives "B019002"; the
                        // CaiIndex > 0 check above keeps the key from becoming "B019000".
                        l000019.OnItemClickCallback(new ItemVO(l000019.levelData.allItemDic["B01900" + l000019.CaiIndex]));//给你任务道具
                        isGetCai = true;
                    }
                }
            }
            else if (target == NvHai)
            {
                SoundManager.instance.PlaySound("sfx/Sound/L000019/女人哭", false);
                ToolTip.Instance.ShowToolTip("T019006", UITPTYPE.TALK, NvHai, "我真的很爱他！！", 0.3f, 3f);
            }
            else if (target == LaoRen)
            {
                SoundManager.instance.PlaySound("sfx/Sound/L000019/老人咳嗽声", false);
                ToolTip.Instance.ShowToolTip("T019007", UITPTYPE.TALK, LaoRen, "嫁出去的女儿，仍出去的飞镖啊！", 0.3f, 3f);
            }
            else if (target == Menus.transform.FindChild("DaGong").gameObject)
            {
                // The menu can stay active, so this guard stops the button from starting the work
                // setup a second time.
                if (!l000019.IsStartToWork)
                {
                    SoundManager.instance.PlaySound("sfx/Sound/L000019/确定音效", false);
                    l000019.PlayerToGetCaiInfo();
                    Menus.SetActive(false);
                    ToolTip.Instance.ShowToolTip("T019008", UITPTYPE.TALK, XiaoEr, "赶紧去楼上问问要啥，别让客人等急了！", 0.3f, 3f);
                }

            }
            else if (target == Menus.transform.FindChild("DaTing").gameObject)
            {
                // Unlike the work button, the other two menu choices set the role directly and
                // clear IsStartToWork.
                l000019.PlayerWork = 2;//主角充当情报人
                l000019.IsStartToWork = false;

                Menus.SetActive(false);
                SoundManager.instance.PlaySound("sfx/Sound/L000019/确定音效", false);
                ToolTip.Instance.ShowToolTip("T019009", UITPTYPE.TALK, XiaoEr, "有钱就有情报！", 0.3f, 3f);
            }
            else if (target == Menus.transform.FindChild("GouMai").gameObject)
            {
                l000019.PlayerWork = 3;//主角充当酒客
                l000019.IsStartToWork = false;

                Menus.SetActive(false);
                SoundManager.instance.PlaySound("sfx/Sound/L000019/确定音效", false);
                ToolTip.Instance.ShowToolTip("T019010", UITPTYPE.TALK, XiaoEr, "客官，我这有上好的竹叶青，只要 " + l000019.JiuPrice + "个大钱，要不要来一壶", 0.3f, 3f);
            }
            else if (target == Player)
            {
                // Shows the no-money line only when funds are short for the current role: role 2
                // needs at least 1 coin, and role 3 needs JiuPrice; with JiuPrice 2 and CastNum 1
                // the line shows in role 3 but not in role 2.
                if ((l000019.PlayerWork == 2 && l000019.CastNum < 1) || (l000019.PlayerWork == 3 && l000019.CastNum < l000019.JiuPrice))
                {
                    ToolTip.Instance.ShowToolTip("T019011", UITPTYPE.TALK, Player, "别点击裤腰带，真没钱了！", 0.3f, 3f);
                }
            }
            else if (target == QingNian)
            {
                // The dart is given once, after the young man has drunk at least DrunkNum times.
                // IsGetFeiBiao blocks a second award.
                if (l000019.QingNianDrinkNum >= l000019.DrunkNum && !l000019.IsGetFeiBiao)
                {
                    SoundManager.instance.PlaySound("sfx/Sound/L000019/获得与交出飞镖声效", false);
                    l000019.OnItemClickCallback(new ItemVO(l000019.levelData.allItemDic["B019006"]));//获得飞镖

                    l000019.IsGetFeiBiao = true;
                    l000019.NianQingRenLostFeiBiao();
                }
                else
                {
                    SoundManager.instance.PlaySound("sfx/Sound/L000019/叹气声", false);
                    ToolTip.Instance.ShowToolTip("T019012", UITPTYPE.TALK, QingNian, "关关雎鸠在河之洲窈窕淑女君子好逑之", 0.3f, 3f);
                }
            }
            else if (target == Bird)//点击小鸟
            {
                l000019.BirdFly();
            }
        }
        /// <summary>
        /// Walks the player along m_WayPoints_2, from (-9.3, 6.11) down to (-1.78, 0), over 3
        /// seconds.
        /// </summary>
        public void PlayerDownUpstairs()
        {
            // CatmullRom smooths the path through the waypoints, Sidescroller2D keeps the motion
            // in the 2D plane, and 10 is the path resolution.
            Player.transform.DOPath(m_WayPoints_2, 3f, PathType.CatmullRom, PathMode.Sidescroller2D, 10)
                .OnStart(delegate
                {
                    Player.GetComponent<Animator>().SetBool("Walk", true);
                })
                .OnComplete(delegate
                {
                    Player.GetComponent<Animator>().SetBool("Walk", false);
                });
        }
        /// <summary>
        /// Returns true when the drop was used, otherwise false; the characters are tested in the
        /// order XiaoEr, QingNian, LaoRen, NvHai, so if the dragged item overlaps several of them
        /// only the first gets the drop.
        /// </summary>
        public bool OnItemDragEnded(List<GameObject> colliderList, GameObject dragTarget)
        {
            bool isDone = false;
            if (colliderList.Contains(XiaoEr))
            {
                if (l000019.PlayerWork == 3)//主角充当客人角色买酒时
                {
                    if (dragTarget.GetComponent<UIDragItem>().itemVO.itemId == "B019004")
                    {
                        SoundManager.instance.PlaySound("sfx/Sound/L000019/付钱与收钱音效", false);
                        // Each coin dropped counts as one payment. With JiuPrice 2, the first drop
                        // reports 1 coin still owed, and the second gives the wine and resets the
                        // count to 0.
                        l000019.HasBeenPaidCastNum++;
                        // The equality test relies on the count being reset to 0 when it reaches
                        // JiuPrice.
                        if (l000019.HasBeenPaidCastNum == l000019.JiuPrice)
                        {
                            SoundManager.instance.PlaySound("sfx/Sound/L000019/获得与付出竹叶青音效", false);
                            l000019.OnItemClickCallback(new ItemVO(l000019.levelData.allItemDic["B019005"]));//买竹叶青了
                            l000019.HasBeenPaidCastNum = 0;
                        }
                        else
                        {
                            ToolTip.Instance.DisposeOneUnit("T019010");
                            ToolTip.Instance.ShowToolTip("T019013", UITPTYPE.TALK, XiaoEr, "客官，还差" + (l000019.JiuPrice - l000019.HasBeenPaidCastNum).ToString() + "钱!", 0.3f, 1f);
                        }
                        isDone = true;
                    }
                }
                else if (l000019.PlayerWork == 2)
                {
                    // In role 2 every coin buys one random line of information, with no running
                    // count.
                    if (dragTarget.GetComponent<UIDragItem>().itemVO.itemId == "B019004")//主角充当情报人
                    {
                        SoundManager.instance.PlaySound("sfx/Sound/L000019/付钱与收钱音效", false);
                        RandomShowIntelligence();
                        isDone = true;
                    }
                }
                // This test does not depend on the role, so wine dropped on XiaoEr is always
                // accepted, even in role 2 or 3.
                if (dragTarget.GetComponent<UIDragItem>().itemVO.itemId == "B019005")//主角请店小二喝酒
                {
                    SoundManager.instance.PlaySound("sfx/Sound/L000019/获得与付出竹叶青音效", false);
                    l000019.XiaoErDrink();
                    isDone = true;
                }
            }
            else if (colliderList.Contains(QingNian))
            {
                if (dragTarget.GetComponent<UIDragItem>().itemVO.itemId == "B019005")//主角请青年人喝酒
                {
                    SoundManager.instance.PlaySound("sfx/Sound/L000019/获得与付出竹叶青音效", false);
                    isDone = true;

                    // Cleared before QingNianDrink runs, so that call sees the flag already false.
                    l000019.m_IsMissing = false;
                    l000019.QingNianDrink();
                }
            }
            else if (colliderList.Contains(LaoRen))
            {
                if (dragTarget.GetComponent<UIDragItem>().itemVO.itemId == "B019005")//主角请老者喝酒
                {
                    SoundManager.instance.PlaySound("sfx/Sound/L000019/获得与付出竹叶青音效", false);
                    isDone = true;
                    l000019.LaoRenDrink();
                }
                else if (dragTarget.GetComponent<UIDragItem>().itemVO.itemId == "B019006")//主角送飞镖到老者手里
                {
                    SoundManager.instance.PlaySound("sfx/Sound/L000019/获得与交出飞镖声效", false);
                    isDone = true;
                    // The animator flag and IsLaoRenGetFeiBiao are set before the result call, so
                    // GeiLaoRenFeiBiaoResult sees the updated state.
                    LaoRen.GetComponent<Animator>().SetBool("FeiBiao", true);
                    l000019.IsLaoRenGetFeiBiao = true;
                    l000019.GeiLaoRenFeiBiaoResult(true);
                }
            }
            else if (colliderList.Contains(NvHai))
            {
                if (dragTarget.GetComponent<UIDragItem>().itemVO.itemId == "B019005")//主角请少女喝酒
                {
                    SoundManager.instance.PlaySound("sfx/Sound/L000019/获得与付出竹叶青音效", false);
                    isDone = true;
                    l000019.NvHaiDrink();
                }
            }
            return isDone;
        }
        /// <summary>
        /// Picks one of four fixed lines with equal chance; the integer Random.Range excludes its
        /// upper bound, so the index stays within 0 to 3.
        /// </summary>
        void RandomShowIntelligence()
        {
            string[] intelligenceArray = new string[] { "一名擅使飞刀的侠客，因情伤郁郁寡欢", "孙女很喜欢这名侠客", "老人是个世外高人", "你知道武松打虎的故事么，三碗不过岗" };
            ToolTip.Instance.ShowToolTip("T019014", UITPTYPE.TALK, XiaoEr, intelligenceArray[Random.Range(0, intelligenceArray.Length)], 0f, 2f);
        }
    }
}
