/*
 * Runs a two-scene puzzle level in which L000011 owns StageA and StageB, shows one of them through
 * curStageName, and forwards clicks and drag drops to whichever is current. In StageA a knock
 * animation repeats until the window opens, either by a click or after 5 s. Opening the window
 * starts a 50-second timer that fails the level if it is still in the start state. Clicks on the
 * five TongQian objects raise tongqianNum. StageB reads that count when coins are traded or
 * gambled with ShiXiong, and the item bought there wins the level when dropped on LaoTou.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;
using System.Linq;
using L000011Stage;


public class L000011 : BaseLogic
{
    StageA m_StageA;
    StageB m_StageB;
    string m_curStageName;
    Coroutine doWindowDuang;//每3s执行一次的敲窗动画协程
    bool isWindowOpen;//窗子是否已经被打开过
    /// <summary>
    /// Set true by DoLaoTouWait after 50 s; the curStageName setter also checks it, so a timeout
    /// reached while in StageB fails the level on the return to StageA.
    /// </summary>
    bool isTimesUp;

    /// <summary>
    /// Raised by clicks here and lowered by StageB's gamble; StageB needs it to be at least 5 to
    /// sell its item.
    /// </summary>
    public int tongqianNum;//记录获得的铜钱数量


    // Use this for initialization
    void Start()
    {
        // Init runs before the stages are built, since their constructors call CreateTriggerObject
        // and read levelData on this component.
        Init();
        m_StageA = new StageA(gameObject);
        m_StageB = new StageB(gameObject);
        // Both stages must exist before this point, because the setter activates one stage's
        // object and deactivates the other's.
        curStageName = "StageA";
        // Knocks at 2 s, 5 s, 8 s and so on; each call starts a new DoWindowDuang and overwrites
        // doWindowDuang.
        InvokeRepeating("WindowDuang", 2f, 3f);
        // By 5 s the knock at 2 s has already set doWindowDuang, which OpenWindow requires before
        // it will open anything.
        Invoke("OpenWindow", 5f);
    }

    // Update is called once per frame
    void Update()
    {

    }



    protected override void OnPointerClick(GameObject target)
    {
        base.OnPointerClick(target);


        // The current stage reacts first; coin counting below then runs for the same click.
        curStage.OnPointerClick(target);

        //监听铜钱点击，为铜钱计数：
        if (target == m_StageA.TongQian1 ||
            target == m_StageA.TongQian2 ||
            target == m_StageA.TongQian3 ||
            target == m_StageA.TongQian4 ||
            target == m_StageA.TongQian5)
        {
            // One is added per click on any of the five coin objects.
            tongqianNum = tongqianNum + 1;
        }
    }



    public override bool OnItemDragEnded(List<GameObject> colliderList, GameObject dragTarget)
    {
        // Passes on the stage's result, which is true only when the B011003 item is dropped on
        // LaoTou; StageB always returns false.
        return curStage.OnItemDragEnded(colliderList, dragTarget);
    }



    public override void OnItemReward(ItemVO itemVO)
    {
        base.OnItemReward(itemVO);
        // B011004 is the item attached to StageA.Sword; receiving it makes the Player speak.
        if (itemVO.itemId == "B011004")
        {
            
            ToolTip.Instance.ShowToolTip("T011001", UITPTYPE.TALK, m_StageA.Player, "难道这就是传说中的倚天剑？");
        }

    }



    #region 属性

    public string curStageName
    {
        get
        {
            return m_curStageName;
        }
        set
        {
            m_curStageName = value;
            // Any value other than "StageA" is treated as StageB, both here and in curStage.
            if (value == "StageA")
            {
                m_StageA.gameObject.SetActive(true);
                m_StageB.gameObject.SetActive(false);

                //如果计时到了还没完成，说明玩家失败了
                if (isTimesUp == true && levelState == LevelState.start)
                {
                    // This path covers a timeout that fired while the player was in StageB,
                    // because DoLaoTouWait itself only fails the level in StageA.
                    StopCoroutine(doWindowDuang);
                    CancelInvoke("WindowDuang");
                    m_StageA.LaoTou.SetActive(false);
                    // A delay of 0 skips the default 1.5 s wait before the result window.
                    LevelFinish(false, "这孩子办个事情怎么可以这么墨迹，罢了罢了，我去敲敲其他门派的窗收徒弟吧。可惜了这么好的根骨。",0);
                }
            }
            else
            {
                m_StageA.gameObject.SetActive(false);
                m_StageB.gameObject.SetActive(true);
            }

     
        }
    }

    /// <summary>
    /// Chooses the stage that receives forwarded input, using the same string test as the setter.
    /// </summary>
    IStage curStage
    {
        get
        {
            if (m_curStageName == "StageA")
            {
                return m_StageA;
            }
            else
            {
                return m_StageB;
            }
        }
    }

    public override void LevelFinish(bool value, string dialog = "", float delay = 1.5f)
    {
        // The base class runs first, then the result window is shown after the delay.
        base.LevelFinish(value, dialog, delay);
        StartCoroutine(OnLevelFinish(value, dialog, delay));
    }

    IEnumerator OnLevelFinish(bool value, string dialog = "", float delay = 1.5f)
    {
        yield return new WaitForSeconds(delay);
        ShowResultWindow(value, dialog);
    }

    #endregion


    #region ==Other==

    //开始50s倒计时，倒计时结束
    void LaoTouStartWait()
    {
        // Cleared each time the timer starts, so the setter's check stays false until the 50 s
        // pass.
        isTimesUp = false;
        StartCoroutine(DoLaoTouWait());
    }

    IEnumerator DoLaoTouWait()
    {
        // Counted from the moment OpenWindow succeeds.
        yield return new WaitForSeconds(50);
        isTimesUp = true;

        //如果计时到了还没完成，说明玩家失败了
        if (isTimesUp == true && levelState == LevelState.start && m_curStageName=="StageA")
        {
            // Nothing happens here if the level already left the start state (won or lost all
            // coins), or if the player is in StageB, where the setter handles it on return.
            StopCoroutine(doWindowDuang);
            CancelInvoke("WindowDuang");
            m_StageA.LaoTou.SetActive(false);
            LevelFinish(false, "这孩子办个事情怎么可以这么墨迹，罢了罢了，我去敲敲其他门派的窗收徒弟吧。可惜了这么好的根骨。",0);
        }
    }

    void WindowDuang()
    {
        // Only the latest knock is tracked; each run lasts 0.5 s, shorter than the 3 s interval,
        // so runs do not overlap.
        doWindowDuang = StartCoroutine(DoWindowDuang());
    }

    IEnumerator DoWindowDuang()
    {
        // Three flashes of 0.1 s on and 0.1 s off, with the last off step at 0.5 s.
        float t = 0.1f;
        SoundManager.instance.PlaySound("sfx/Sound/L000011/敲窗音效");
        GameObject Duang = m_StageA.Duang;
        Duang.SetActive(true);
        yield return new WaitForSeconds(t);
        Duang.SetActive(false);
        yield return new WaitForSeconds(t);
        Duang.SetActive(true);
        yield return new WaitForSeconds(t);
        Duang.SetActive(false);
        yield return new WaitForSeconds(t);
        Duang.SetActive(true);
        yield return new WaitForSeconds(t);
        Duang.SetActive(false);
    }


    public void OpenWindow()
    {
        Debug.Log("sss");
        // Opens only once, and only after the first knock has started; a click on the window
        // before 2 s does nothing.
        if (doWindowDuang != null && isWindowOpen == false)
        {
            isWindowOpen = true;
            LaoTouStartWait();
            // Once the trigger is removed, window clicks stop reaching OpenWindow.
            RemoveTrigger(m_StageA.Window);
            m_StageA.LaoTou.SetActive(true);
            // Hides Duang in case a knock is stopped mid-flash.
            m_StageA.Duang.gameObject.SetActive(false);
            StopCoroutine(doWindowDuang);
            CancelInvoke("WindowDuang");
            // Swaps in the open-window sprite from the level's resource path.
            m_StageA.Window.GetComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>(resPath + "Texture/StageA/chuanghukai");
        }
    }



    public void GiveLaoTouJiu()
    {
        // Leaving the start state first keeps both timeout checks from failing a level that has
        // just been won.
        levelState = LevelState.progress;
        LevelFinish(true, "咚！咚！咚！解馋啊，虽然酒很馊……做为回报，就教你一套jian法吧。", 0);
    }

    #endregion



}





#region ==场景类==

namespace L000011Stage
{
    /// <summary>
    /// Builds StageA's children under the level object and registers them as trigger objects, some
    /// carrying one unit of an item as reward.
    /// </summary>
    public class StageA : IStage
    {
        public L000011 levelLogic;
        public GameObject gameObject;
        public GameObject Bg;
        public GameObject ShaiZi;
        public GameObject Arrow;
        public GameObject TongQian1;
        public GameObject TongQian2;
        public GameObject TongQian3;
        public GameObject TongQian4;
        public GameObject TongQian5;
        public GameObject Duang;
        public GameObject LaoTou;
        public GameObject Window;
        public GameObject Sword;
        public GameObject GuWa;
        public GameObject HuaPing;
        public GameObject Player;
        public string name = "StageA";


        public StageA(GameObject blackBoard)
        {
            gameObject = blackBoard.transform.FindChild("StageA").gameObject;
            levelLogic = blackBoard.GetComponent<L000011>();
            Bg = levelLogic.CreateTriggerObject(name + "/Bg");
            // Background sprites are loaded by level id and stage name and tiled under Bg.
            Sprite[] sprList = Resources.LoadAll<Sprite>("Level/Common/Texture/Bg_" + levelLogic.levelData.id + "_" + name);
            levelLogic.DrawTiledTexture(sprList, Bg.transform, false);


            ShaiZi = levelLogic.CreateTriggerObject(name + "/ShaiZi", isTrigger: true, itemVO: new ItemVO(levelLogic.levelData.allItemDic["B011001"], 1));
            Arrow = levelLogic.CreateTriggerObject(name + "/Arrow", isTrigger: true);
            // All five coins carry the same item, B011002, which StageB accepts as payment.
            TongQian1 = levelLogic.CreateTriggerObject(name + "/TongQian1", isTrigger: true, itemVO: new ItemVO(levelLogic.levelData.allItemDic["B011002"], 1));
            TongQian2 = levelLogic.CreateTriggerObject(name + "/TongQian2", isTrigger: true, itemVO: new ItemVO(levelLogic.levelData.allItemDic["B011002"], 1));
            TongQian3 = levelLogic.CreateTriggerObject(name + "/TongQian3", isTrigger: true, itemVO: new ItemVO(levelLogic.levelData.allItemDic["B011002"], 1));
            TongQian4 = levelLogic.CreateTriggerObject(name + "/TongQian4", isTrigger: true, itemVO: new ItemVO(levelLogic.levelData.allItemDic["B011002"], 1));
            TongQian5 = levelLogic.CreateTriggerObject(name + "/TongQian5", isTrigger: true, itemVO: new ItemVO(levelLogic.levelData.allItemDic["B011002"], 1));
            Duang = levelLogic.CreateTriggerObject(name + "/Duang");
            LaoTou = levelLogic.CreateTriggerObject(name + "/LaoTou");
            Window = levelLogic.CreateTriggerObject(name + "/Window", true);
            Sword = levelLogic.CreateTriggerObject(name + "/Sword", isTrigger: true, itemVO: new ItemVO(levelLogic.levelData.allItemDic["B011004"], 1));
            GuWa = levelLogic.CreateTriggerObject(name + "/GuWa", isTrigger: true, itemVO: new ItemVO(levelLogic.levelData.allItemDic["B011005"], 1));
            HuaPing = levelLogic.CreateTriggerObject(name + "/HuaPing", isTrigger: true, itemVO: new ItemVO(levelLogic.levelData.allItemDic["B011006"], 1));
            Player = levelLogic.CreateTriggerObject(name + "/Player", isTrigger: true);

            //先隐藏暂不显示的物件
            Duang.SetActive(false);
            LaoTou.SetActive(false);
        }


        public void OnPointerClick(GameObject target)
        {
            if (target == Arrow)
            {
                // The stage switch happens only when ChangeStage invokes this callback.
                levelLogic.ChangeStage(delegate { levelLogic.curStageName = "StageB"; });
            }
            else if (target == Window)
            {
                // Lets the player open the window before the 5 s auto-open, subject to
                // OpenWindow's checks.
                levelLogic.OpenWindow();
            }
        }


        public bool OnItemDragEnded(List<GameObject> colliderList, GameObject dragTarget)
        {
            bool executeSuccess = false;
            // Only drops that touch LaoTou are handled; every other drop returns false.
            if (colliderList.Contains(LaoTou))
            {
                // B011003 is the item StageB gives for five coins.
                if (dragTarget.GetComponent<UIDragItem>().itemVO.itemId == "B011003")
                {
                    executeSuccess = true;
                    SoundManager.instance.PlaySound("sfx/Sound/L000011/给师傅女儿红");
                    // Hides the "hejiuqipao" child before the win is reported.
                    LaoTou.transform.FindChild("hejiuqipao").gameObject.SetActive(false);
                    levelLogic.GiveLaoTouJiu();
                }
                else if (dragTarget.GetComponent<UIDragItem>().itemVO.itemId == "B011004")
                {
                    // Dropping the sword item fails the level at once, yet this method still
                    // returns false.
                    levelLogic.LevelFinish(false, "这个不能吃…………",0);
                }
            }
            return executeSuccess;
        }

    }

    /// <summary>
    /// Handles ShiXiong: selling the B011003 item for coins, gambling with ShaiZi, and replying to
    /// the other items.
    /// </summary>
    public class StageB : IStage
    {
        public L000011 levelLogic;
        public GameObject gameObject;
        public GameObject Bg;
        public GameObject Arrow;
        public GameObject ShiXiong;
        public string name = "StageB";
        /// <summary>
        /// Counted apart from tongqianNum and lowered only by gambling; five bets bring it from 5
        /// to 0 and lose the level.
        /// </summary>
        int totalCoin=5;//总共的铜钱数



        public StageB(GameObject blackBoard)
        {
            gameObject = blackBoard.transform.FindChild("StageB").gameObject;
            levelLogic = blackBoard.GetComponent<L000011>();
            Bg = levelLogic.CreateTriggerObject(name + "/Bg");
            Sprite[] sprList = Resources.LoadAll<Sprite>("Level/Common/Texture/Bg_" + levelLogic.levelData.id + "_" + name);
            levelLogic.DrawTiledTexture(sprList, Bg.transform, false);


            Arrow = levelLogic.CreateTriggerObject(name + "/Arrow", isTrigger: true);
            ShiXiong = levelLogic.CreateTriggerObject(name + "/ShiXiong", isTrigger: true);
        }


        public void OnPointerClick(GameObject target)
        {
            if (target == Arrow)
            {
                levelLogic.ChangeStage(delegate { levelLogic.curStageName = "StageA"; });
            }
            else if (target == ShiXiong)
            {
                // Tooltips are placed 1.5 units right of and 2.2 units above ShiXiong.
                ToolTip.Instance.ShowToolTip("T011002", UITPTYPE.TALK, "何以解忧，唯有杜康！", new Vector3(ShiXiong.transform.position.x + 1.5f, ShiXiong.transform.position.y + 2.2f, ShiXiong.transform.position.z));
            }


        }


        public bool OnItemDragEnded(List<GameObject> colliderList, GameObject dragTarget)
        {
            bool executeSuccess = false;
            if (colliderList.Contains(ShiXiong))
            {
                if (dragTarget.GetComponent<UIDragItem>().itemVO.itemId == "B011002")
                {
                    // Fewer than 5 counted coins gets a refusal; for example, one bet from 5 coins
                    // leaves 4, and the purchase is then refused.
                    if (levelLogic.tongqianNum<5)
                    {
                        ToolTip.Instance.ShowToolTip("T011003", UITPTYPE.TALK, "想喝酒？就这点钱？你打发叫花子呢？", new Vector3(ShiXiong.transform.position.x + 1.5f, ShiXiong.transform.position.y + 2.2f, ShiXiong.transform.position.z));
                    }
                    else
                    {
                        SoundManager.instance.PlaySound("sfx/Sound/L000011/拾取或者交易硬币");
                        ToolTip.Instance.ShowToolTip("T011004", UITPTYPE.TALK, "剩下这点酒也就值这点钱，拿去喝吧。", new Vector3(ShiXiong.transform.position.x + 1.5f, ShiXiong.transform.position.y + 2.2f, ShiXiong.transform.position.z));
                        // Uses 5 of the dragged coin item and then grants one B011003 through
                        // OnItemClickCallback.
                        levelLogic.levelView.ItemHandle(dragTarget.GetComponent<UIDragItem>().itemVO, "UseItem", 5);
                        SoundManager.instance.PlaySound("sfx/Sound/L000011/给师傅女儿红");
                        levelLogic.OnItemClickCallback(new ItemVO(levelLogic.levelData.allItemDic["B011003"], 1), null);
                    }
                }
                else if (dragTarget.GetComponent<UIDragItem>().itemVO.itemId == "B011001")
                {
                    // Gambling needs at least one counted coin; otherwise ShiXiong only replies.
                    if (levelLogic.tongqianNum>0)
                    {
                        SoundManager.instance.PlaySound("sfx/Sound/L000011/拾取或者交易硬币");
                        // Each bet loses one coin from both counters and uses one B011002 item.
                        --totalCoin;
                        --levelLogic.tongqianNum;
                        levelLogic.levelView.ItemHandle(new ItemVO(levelLogic.levelData.allItemDic["B011002"], 1), "UseItem", 1);
                        SoundManager.instance.PlaySound("sfx/Sound/L000011/骰子滚动音效");
                        ToolTip.Instance.ShowToolTip("T011005", UITPTYPE.TALK, "来来来，赌赌赌！我的大，你的小，你输了，哈哈哈！", new Vector3(ShiXiong.transform.position.x + 1.5f, ShiXiong.transform.position.y + 2.2f, ShiXiong.transform.position.z));

                        if (totalCoin==0)
                        {
                            // Leaving the start state stops the window timeout from also failing
                            // the level. The loss is reported after 1 s, using a coroutine started
                            // on levelLogic.
                            levelLogic.levelState = BaseLogic.LevelState.progress;
                            levelLogic.StartCoroutine(DoLoseAllCoin());
                        }

                    }
                    else
                    {
                        ToolTip.Instance.ShowToolTip("T011006", UITPTYPE.TALK, "来跟我赌骰子，赢了给你酒喝。卧槽，没有钱你赌毛线啊。。。", new Vector3(ShiXiong.transform.position.x + 1.5f, ShiXiong.transform.position.y + 2.2f, ShiXiong.transform.position.z));
                    }

                }
                else if (dragTarget.GetComponent<UIDragItem>().itemVO.itemId == "B011004")
                {
                    ToolTip.Instance.ShowToolTip("T011007", UITPTYPE.TALK, "你用剑下注吗？", new Vector3(ShiXiong.transform.position.x + 1.5f, ShiXiong.transform.position.y + 2.2f, ShiXiong.transform.position.z));
                }
                else if (dragTarget.GetComponent<UIDragItem>().itemVO.itemId == "B011005")
                {
                    ToolTip.Instance.ShowToolTip("T011008", UITPTYPE.TALK, "先不要给我这个！", new Vector3(ShiXiong.transform.position.x + 1.5f, ShiXiong.transform.position.y + 2.2f, ShiXiong.transform.position.z));
                }
                else if (dragTarget.GetComponent<UIDragItem>().itemVO.itemId == "B011006")
                {
                    ToolTip.Instance.ShowToolTip("T011009", UITPTYPE.TALK, "这是下酒菜吗？", new Vector3(ShiXiong.transform.position.x + 1.5f, ShiXiong.transform.position.y + 2.2f, ShiXiong.transform.position.z));
                }
                
            }
            // Always false, because no branch in this method sets it.
            return executeSuccess;
        }


        IEnumerator DoLoseAllCoin()
        {
            yield return new WaitForSeconds(1f);
            levelLogic.LevelFinish(false, "小样，你师哥我可是号称赌神在世，人称黄金手今夜打老虎，不服你再试试？",0);
        }

    }
}

#endregion
