/*
 * Runs a two-stage queue level: in StageA two rows of passers advance on timers and the player can
 * cut into either row, and in StageB LaoBan reacts to three kinds of prompt, one of which wins the
 * level. Update ticks the row timers and the GongZiGe bubble timer only while the level is in PLAY
 * and StageA is current. Every 3 seconds, each unpaused row drops a passer and takes a random one
 * from its cache. StageA's click and drop handlers call the public methods here, which set the
 * pause and join flags, run timed coroutines and end the level through LevelFinish.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Collections.Generic;
using DG.Tweening;
using System.Security.Policy;

public class L000013 : BaseLogic //购票队列
{

    /// <summary>
    /// Both stages are built in Start before curStageName is first set, because its setter toggles
    /// their game objects.
    /// </summary>
    private L000013Stage.StageA m_StageA;
    private L000013Stage.StageB m_StageB;
    private string m_curStageName;

    /// <summary>
    /// Seconds since each row last advanced; Update resets one to 0 when its row moves, after at
    /// least 3 s.
    /// </summary>
    private float m_rowAtime;
    private float m_rowBtime;
    /// <summary>
    /// While true the row's timer keeps growing but the row does not move, so it advances on the
    /// first unpaused frame once 3 s have passed.
    /// </summary>
    private bool m_isRowAPause;
    private bool m_isRowBPause;

    /// <summary>
    /// Multiplies deltaTime for all four timers; at 1 they follow real time.
    /// </summary>
    private int m_timeSpeed = 1;//时间流速
    /// <summary>
    /// Public because StageA's drop handler reads them: only the row the player is in accepts the
    /// silver note. The join coroutines clear the other row's flag, so the player sits in at most
    /// one row.
    /// </summary>
    public bool m_isPlayerJoinRowA;
    public bool m_isPlayerJoinRowB;
    /// <summary>
    /// Set while the GiveUp/Tangle choice is shown; it stops ShowChoice from repositioning the
    /// choice and blocks another drop at HuoJi_2.
    /// </summary>
    public bool isChoiceUIShow;
    /// <summary>
    /// Drives the GongZiGe bubbles: Update calls GongZiGeTalk each time this reaches 3 s.
    /// </summary>
    private float m_xiaoXinTime;
    private float m_daXinTime;
    /// <summary>
    /// True while GongZiGeHigh runs; it suspends new bubbles.
    /// </summary>
    private bool m_isGongZiHigh;
    /// <summary>
    /// Index of the next bubble child to show under GongZiGeQiPao_1; it wraps to 0 after the third.
    /// </summary>
    private int m_curXiaoXin;
    /// <summary>
    /// Interruptions of GongZiGe so far: the first draws a warning and the second fails the level.
    /// </summary>
    private int m_clickNum;
    /// <summary>
    /// True while an interruption plays; it blocks both new bubbles and a second interruption. It
    /// stays true after the second interruption.
    /// </summary>
    private bool m_isStopGongZiGeTalk;
    /// <summary>
    /// Kept so StopGongZiGeTalk can cancel a running GongZiGeHigh.
    /// </summary>
    private Coroutine m_GongZiHighCoroutine;
    private void Start()
    {
        // Init runs first, then the stages are built; InitRowPosData needs StageA's rows and
        // caches.
        Init();
        m_StageA = new L000013Stage.StageA(gameObject);
        m_StageB = new L000013Stage.StageB(gameObject);
        curStageName = "StageA";

        //阶段A 数据初始化
        InitRowPosData();
    }

    protected override void OnPointerClick(GameObject target)
    {
        // Base handling runs first, then the click goes to whichever stage is current.
        base.OnPointerClick(target);
        curStage.OnPointerClick(target);
    }

    public override bool OnItemDragEnded(List<GameObject> colliderList, GameObject dragTarget)
    {
        return curStage.OnItemDragEnded(colliderList, dragTarget);
    }

    public override void OnItemReward(ItemVO itemVO)
    {
        // Only item B013002 gets a sound on reward.
        if (itemVO.itemId == "B013002")
        {
            SoundManager.instance.PlaySound("sfx/Sound/L000013/获得公子的玉佩");
        }
    }

    public string curStageName
    {
        get { return m_curStageName; }
        // Any value other than "StageA" shows StageB and hides StageA.
        set
        {
            m_curStageName = value;
            if (value == "StageA")
            {
                m_StageA.gameObject.SetActive(true);
                m_StageB.gameObject.SetActive(false);
            }
            else
            {
                m_StageA.gameObject.SetActive(false);
                m_StageB.gameObject.SetActive(true);
            }
        }
    }

    /// <summary>
    /// Uses the same rule as the setter: anything but "StageA" selects StageB.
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
        // The base call gets an empty dialog and a fixed 1.5 s; the real dialog is shown by
        // OnLevelFinish after the given delay.
        base.LevelFinish(value, string.Empty, 1.5f);
        StartCoroutine(OnLevelFinish(value, dialog, delay));
    }

    IEnumerator OnLevelFinish(bool value, string dialog = "", float delay = 1.5f)
    {
        yield return new WaitForSeconds(delay);
        ShowResultWindow(value, dialog);
    }

    /// <summary>
    /// 初始化排队人数数据
    /// </summary>
    void InitRowPosData()
    {
        //先随机给A组每排路过的添加角色
        for (int i = 0; i < m_StageA.RowA.Max - 2; i++)
        {
            // Fills each row to two below capacity: RowA (Max 6) starts with 4 passers and RowB
            // (Max 4) with 2.
            m_StageA.RowA.JoinTheLine(RandomGetPasser("rowA"));
        }
        for (int i = 0; i < m_StageA.RowB.Max - 2; i++)
        {
            m_StageA.RowB.JoinTheLine(RandomGetPasser("rowB"));
        }

    }

    /// <summary>
    /// Picks a random Passer from the row's cache object. Random.Range with ints excludes the upper
    /// bound, so a cache of 3 yields index 0 to 2. GetComponentsInChildren without includeInactive
    /// skips inactive children. Returns null for an empty cache or for any name other than "rowA"
    /// or "rowB".
    /// </summary>
    public LevelLogic.Passer RandomGetPasser(string rowName)
    {
        LevelLogic.Passer passer = null;
        if (rowName == "rowA")
        {
            if (m_StageA.CaChePasserA.GetComponentsInChildren<LevelLogic.Passer>().Length > 0)
                passer = m_StageA.CaChePasserA.GetComponentsInChildren<LevelLogic.Passer>()[UnityEngine.Random.Range(0, m_StageA.CaChePasserA.GetComponentsInChildren<LevelLogic.Passer>().Length)];
        }
        else if (rowName == "rowB")
        {
            if (m_StageA.CaChePasserB.GetComponentsInChildren<LevelLogic.Passer>().Length > 0)
                passer = m_StageA.CaChePasserB.GetComponentsInChildren<LevelLogic.Passer>()[UnityEngine.Random.Range(0, m_StageA.CaChePasserB.GetComponentsInChildren<LevelLogic.Passer>().Length)];
        }
        return passer;
    }

    #region 插队队伍事件
    public void PlayerJoinRowA(GameObject targetGo)
    {
        // Repeat clicks while already in row A are ignored. Row A is paused so it cannot advance
        // while the player is inserted.
        if (!m_isPlayerJoinRowA)
        {
            m_isRowAPause = true;
            StartCoroutine(DoPlayerJoinRowA(targetGo));
            m_isPlayerJoinRowA = true;
            isChoiceUIShow = false;
        }

    }
    /// <summary>
    /// Mirrors PlayerJoinRowA for row B, but leaves isChoiceUIShow unchanged.
    /// </summary>
    public void PlayerJoinRowB(GameObject targetGo)
    {
        if (!m_isPlayerJoinRowB)
        {
            m_isRowBPause = true;
            StartCoroutine(DoPlayerJoinRowB(targetGo));
            m_isPlayerJoinRowB = true;
        }
    }
    IEnumerator DoPlayerJoinRowA(GameObject targetGo)
    {
        // Runs synchronously inside StartCoroutine: if the player is in row B, they leave it and
        // row B resumes before the join.
        if (m_isPlayerJoinRowB)
        {
            m_StageA.RowB.UpdatePlayerLeave(m_StageA.Player.GetComponent<LevelLogic.Passer>());
            m_isPlayerJoinRowB = false;
            m_isRowBPause = false;
        }
        yield return null;
        // The player takes the clicked passer's Order as the insert index. Row A then stays paused
        // 0.4 s longer so the insert settles before the row moves.
        int index = targetGo.GetComponent<LevelLogic.Passer>().Order;
        m_StageA.RowA.JoinTheLine(m_StageA.Player.GetComponent<LevelLogic.Passer>(), index);
        yield return new WaitForSeconds(0.4f);
        m_isRowAPause = false;
        yield return new WaitForSeconds(0.4f);

    }

    IEnumerator DoPlayerJoinRowB(GameObject targetGo)
    {
        // Mirror of DoPlayerJoinRowA: it leaves row A first, then joins row B at the clicked
        // passer's Order.
        if (m_isPlayerJoinRowA)
        {
            m_StageA.RowA.UpdatePlayerLeave(m_StageA.Player.GetComponent<LevelLogic.Passer>());
            m_isPlayerJoinRowA = false;
            m_isRowAPause = false;
        }
        yield return null;
        int index = targetGo.GetComponent<LevelLogic.Passer>().Order;
        m_StageA.RowB.JoinTheLine(m_StageA.Player.GetComponent<LevelLogic.Passer>(), index);
        yield return new WaitForSeconds(0.4f);
        m_isRowBPause = false;
        yield return new WaitForSeconds(0.4f);
    }

    /// <summary>
    /// Returns false for the player, who stops the row at the counter; true for anyone else, who
    /// leaves while the clerk calls the next customer.
    /// </summary>
    public bool LeaveRowACheck(LevelLogic.Passer passer, GameObject rowGo)
    {
        bool canLeave = false;
        // Only the player's Passer has IsMan set, so reaching the counter pauses row A until the
        // silver note is dropped on HuoJi_1.
        if (passer.IsMan)
        {
            m_isRowAPause = true;
            canLeave = false;
        }
        else
        {
            //火计吆喝
            StartCoroutine(DoHuoJiJiaoHao(m_StageA.HuoJi_1, "下一位！请给我你的银票"));
            canLeave = true;

        }
        return canLeave;

    }

    public bool LeaveRowBCheck(LevelLogic.Passer passer, GameObject rowGo)
    {
        // Same as LeaveRowACheck for row B; the callout comes from HuoJi_2.
        bool canLeave = false;
        if (passer.IsMan)
        {
            m_isRowBPause = true;
            canLeave = false;
        }
        else
        {
            StartCoroutine(DoHuoJiJiaoHao(m_StageA.HuoJi_2, "下一位！请给我你要兑换的银票"));
            canLeave = true;
        }
        return canLeave;
    }

    IEnumerator DoHuoJiJiaoHao(GameObject zhanggui, string content)
    {
        // The callout waits 1 s after the passer leaves, then shows for 1.5 s over the given
        // object.
        yield return new WaitForSeconds(1f);
        ToolTip.Instance.ShowToolTip("T013001", UITPTYPE.TALK, zhanggui, content, 0, 1.5f);
    }

    /// <summary>
    /// Handles insertion checks for both rows; rowGo's name picks which row to pause. Inserting
    /// into a passer flagged IsDaMa fails the level. The result is false in every case.
    /// </summary>
    public bool InsertRowCheck(LevelLogic.Passer passer, GameObject rowGo)
    {
        bool result = false;
        if (passer.IsDaMa)
        {
            if (rowGo.name == "Row_1")
            {
                m_isRowAPause = true;
            }
            else if (rowGo.name == "Row_2")
            {
                m_isRowBPause = true;
            }
            LevelFinish(false, "赶插我队？不是找事吗？看老娘碰瓷给你看，我倒，喂110吗？我被人推倒了，要亲亲才能起来。", 1.5f);
        }
        return result;
    }
    #endregion


    #region 火计交换银票A
    public void PlayerGaveYinPiaoToHuoJiA()
    {
        // Row A's exchange only shows the bubble; row B's path also opens the choice.
        StartCoroutine(DoHuoJiAEvent());
    }

    public void PlayerGaveYinPiaoToHuoJiB()
    {
        StartCoroutine(DoHuoJiBEvent());

    }

    IEnumerator DoHuoJiAEvent()
    {
        yield return null;
        // Fades in over 0.4 s, activating on start, then after a 1 s delay fades out over 0.2 s
        // and deactivates.
        m_StageA.QiPao_1.GetComponent<SpriteRenderer>().DOFade(1, 0.4f).OnStart(() => { m_StageA.QiPao_1.SetActive(true); }).OnComplete(() =>
        {
            m_StageA.QiPao_1.GetComponent<SpriteRenderer>().DOFade(0, 0.2f).SetDelay(1).OnComplete(() => { m_StageA.QiPao_1.SetActive(false); });
        });
    }

    IEnumerator DoHuoJiBEvent()
    {
        yield return null;
        m_StageA.QiPao_2.GetComponent<SpriteRenderer>().DOFade(1, 0.4f).OnStart(() => { m_StageA.QiPao_2.SetActive(true); }).OnComplete(() =>
          {
              m_StageA.QiPao_2.GetComponent<SpriteRenderer>().DOFade(0, 0.2f).SetDelay(1).OnComplete(() => { m_StageA.QiPao_2.SetActive(false); });
          });
        // Waits out the 0.4 s fade-in before showing the choice.
        yield return new WaitForSeconds(0.4f);
        ShowChoice();
    }

    /// <summary> 
    /// 点击关闭choice按钮
    /// </summary>
    public void GiveUp()
    {
        // The player leaves row B and is moved to a fixed world position. Row B resumes, and a new
        // choice can be shown later.
        m_StageA.RowB.UpdatePlayerLeave(m_StageA.Player.GetComponent<LevelLogic.Passer>());
        m_StageA.Player.transform.position = new Vector3(-5.51f, -1.57f, -6f);
        m_StageA.Choice.SetActive(false);
        m_isPlayerJoinRowB = false;
        m_isRowBPause = false;
        isChoiceUIShow = false;

    }

    /// <summary>
    /// 点击插队
    /// </summary>
    public void Tangle()
    {
        StartCoroutine(DoTangle());
    }

    IEnumerator DoTangle()
    {
        m_StageA.Choice.SetActive(false);
        m_isPlayerJoinRowB = false;
        // Row B stays paused so it does not move while the Guard plays; the fail dialog comes
        // about 2 s after the click.
        m_isRowBPause = true;
        yield return new WaitForSeconds(1);
        m_StageA.Guard.SetActive(true);
        // The Guard moves in 0.4 s toward a point 1 unit left of the player.
        m_StageA.Guard.transform.DOLocalMove(new Vector3(m_StageA.Player.transform.position.x - 1, m_StageA.Player.transform.position.y, -1f), 0.4f);
        yield return new WaitForSeconds(1);
        LevelFinish(false, "我们这边不收破旧的银票，赶紧走吧，你后面还有人排队呢，快走快走，不走我叫保安了。", 1.5f);

    }


    public void ShowChoice()
    {
        if (!isChoiceUIShow)
        {
            m_StageA.Choice.SetActive(true);
            // Places the choice 1.2 units above the player, at z -8.
            m_StageA.Choice.transform.position = new Vector3(m_StageA.Player.transform.position.x, m_StageA.Player.transform.position.y + 1.2f, -8f);
            isChoiceUIShow = true;
        }

    }
    #endregion

    #region 公子哥聊天和点击切换场景
    public void GongZiGeTalk()
    {
        // With a 3 s timer, calls at 3, 6 and 9 s show bubble children 0, 1 and 2. The third call
        // starts GongZiGeHigh and resets the index.
        if (!m_isGongZiHigh)
        {
            m_StageA.GongZiGe.transform.FindChild("gongzige").gameObject.SetActive(true);
            m_StageA.GongZiGe.transform.FindChild("fndgzg").gameObject.SetActive(false);
            m_StageA.GongZiGeQiPao_1.transform.GetChild(m_curXiaoXin).gameObject.SetActive(true);
            m_StageA.GongZiGeQiPao_1.SetActive(true);
            m_curXiaoXin++;
            if (m_curXiaoXin == 3)
            {
                m_isGongZiHigh = true;
                m_GongZiHighCoroutine = StartCoroutine(GongZiGeHigh());
                m_curXiaoXin = 0;
            }
        }
    }


    /// <summary>
    /// Four 0.3 s steps: bubbles and gongzige hide, then gongzigechuiniu and QiPao_2 appear, then
    /// they hide, then gongzige returns. Only the 0.3 s while gongzigechuiniu is visible lets
    /// StageA's click grant item B013002.
    /// </summary>
    IEnumerator GongZiGeHigh()
    {
        yield return new WaitForSeconds(0.3f);
        m_StageA.GongZiGeQiPao_1.SetActive(false);
        for (int i = 0; i < m_StageA.GongZiGeQiPao_1.transform.childCount; i++)
        {
            m_StageA.GongZiGeQiPao_1.transform.GetChild(i).gameObject.SetActive(false);
        }
        m_StageA.GongZiGe.transform.FindChild("gongzige").gameObject.SetActive(false);
        yield return new WaitForSeconds(0.3f);
        m_StageA.GongZiGe.transform.FindChild("gongzigechuiniu").gameObject.SetActive(true);
        m_StageA.GongZiGeQiPao_2.SetActive(true);
        yield return new WaitForSeconds(0.3f);

        m_StageA.GongZiGe.transform.FindChild("gongzigechuiniu").gameObject.SetActive(false);
        m_StageA.GongZiGeQiPao_2.SetActive(false);
        yield return new WaitForSeconds(0.3f);
        m_StageA.GongZiGeQiPao_1.SetActive(true);
        m_StageA.GongZiGe.transform.FindChild("gongzige").gameObject.SetActive(true);
        m_isGongZiHigh = false;
    }

    public void StopGongZiGeTalk()
    {
        if (!m_isStopGongZiGeTalk)
        {
            m_isStopGongZiGeTalk = true;
            m_isGongZiHigh = false;
            if (m_GongZiHighCoroutine != null)
            {
                // Stopping mid-sequence can leave the GongZiGe children half-switched;
                // DoStopGongZiGeTalk then hides gongzige and shows fndgzg.
                StopCoroutine(m_GongZiHighCoroutine);
            }
            m_clickNum++;
            StartCoroutine(DoStopGongZiGeTalk());
        }
    }

    IEnumerator DoStopGongZiGeTalk()
    {
        m_StageA.GongZiGe.transform.FindChild("gongzige").gameObject.SetActive(false);
        m_StageA.GongZiGe.transform.FindChild("fndgzg").gameObject.SetActive(true);
        float xinWaitTime = 0; int i = 0;
        // Each visible bubble gets the Animator bool IsBroken and is hidden 0.6 s later, one after
        // another.
        while (i < m_StageA.GongZiGeQiPao_1.transform.childCount)
        {
            if (m_StageA.GongZiGeQiPao_1.transform.GetChild(i).gameObject.activeSelf)
            {
                m_StageA.GongZiGeQiPao_1.transform.GetChild(i).GetComponent<Animator>().SetBool("IsBroken", true);
                yield return new WaitForSeconds(0.6f);
                xinWaitTime += 0.6f;
                m_StageA.GongZiGeQiPao_1.transform.GetChild(i).gameObject.SetActive(false);
            }
            i++;
        }
        // Waits the total break time minus one step; for example three broken bubbles give 1.8 s,
        // then about 1.2 s more.
        yield return new WaitForSeconds(xinWaitTime - 0.6f == 0 ? 0 : xinWaitTime - 0.6f);
        m_StageA.GongZiGeQiPao_1.SetActive(false);
        // After the first interruption, bubbles restart from index 0 once the 2 s warning ends.
        // The second interruption brings in the Guard and fails the level.
        if (m_clickNum < 2)
        {
            m_curXiaoXin = 0;
            ToolTip.Instance.ShowToolTip("T013002", UITPTYPE.TALK, m_StageA.GongZiGe.transform.FindChild("gongzige").gameObject, "敢打扰大爷雅兴，记住没有下次了", 0, 2f);
            yield return new WaitForSeconds(2f);
            for (int i1 = 0; i1 < m_StageA.GongZiGeQiPao_1.transform.childCount; i1++)
            {
                m_StageA.GongZiGeQiPao_1.transform.GetChild(i1).gameObject.SetActive(false);
            }
            m_isStopGongZiGeTalk = false;
        }
        else if (m_clickNum == 2)
        {
            m_StageA.Guard.SetActive(true);
            m_StageA.Guard.transform.DOLocalMove(new Vector3(m_StageA.Player.transform.position.x - 1, m_StageA.Player.transform.position.y, -1f), 0.4f);
            LevelFinish(false, "有权有势的公子哥投诉你，你被守卫赶出了大厅。", 1.5f);
        }

    }


    #endregion

    #region 老板带换钱
    public void LaoBan(int t)
    {
        // Accepts t of 1, 2 or 3; any other value does nothing.
        StartCoroutine(LaoBanTalk(t));
    }

    IEnumerator LaoBanTalk(int t)
    {
        yield return null;
        // Cases 1 and 2 differ only in the line they show: each swaps the LaoBan children and
        // hides ChaBei for 2.5 s, then restores them. Case 3 ends the level as a win.
        if (t == 1)
        {
            m_StageB.LaoBan.transform.FindChild("laobanshuijiao").gameObject.SetActive(false);
            m_StageB.LaoBan.transform.FindChild("laobanhecha").gameObject.SetActive(true);
            m_StageB.ChaBei.SetActive(false);
            ToolTip.Instance.ShowToolTip("T013003", UITPTYPE.TALK, m_StageB.LaoBan, "那来的野小子，敢打扰本大人休息", 0, 3f);
            yield return new WaitForSeconds(2.5f);
            m_StageB.LaoBan.transform.FindChild("laobanshuijiao").gameObject.SetActive(true);
            m_StageB.LaoBan.transform.FindChild("laobanhecha").gameObject.SetActive(false);
            m_StageB.ChaBei.SetActive(true);

        }
        else if (t == 2)
        {
            m_StageB.LaoBan.transform.FindChild("laobanshuijiao").gameObject.SetActive(false);
            m_StageB.LaoBan.transform.FindChild("laobanhecha").gameObject.SetActive(true);
            m_StageB.ChaBei.SetActive(false);
            ToolTip.Instance.ShowToolTip("T013004", UITPTYPE.TALK, m_StageB.LaoBan, "这里不收破银票，赶紧滚", 0, 3f);
            yield return new WaitForSeconds(2.5f);
            m_StageB.LaoBan.transform.FindChild("laobanshuijiao").gameObject.SetActive(true);
            m_StageB.LaoBan.transform.FindChild("laobanhecha").gameObject.SetActive(false);
            m_StageB.ChaBei.SetActive(true);
        }
        else if (t == 3)
        {
            m_StageB.LaoBan.transform.FindChild("laobanshuijiao").gameObject.SetActive(false);
            m_StageB.LaoBan.transform.FindChild("laobanzhengyan").gameObject.SetActive(true);
            ToolTip.Instance.ShowToolTip("T013005", UITPTYPE.TALK, m_StageB.LaoBan, "小得有眼不识泰山，失敬失敬！ 这是您要的现银", 0, 3f);
            LevelFinish(true, "希望公子不要罪怪，小的上有老，下有小，全家都指望着我吃饭呢，可千万别把我炒鱿鱼了。", 1.5f);
        }
    }



    #endregion
    void Update()
    {
        // Nothing ticks in StageB or outside PLAY, so the rows and bubbles freeze there.
        if (levelState == LevelState.PLAY && m_curStageName == "StageA")
        {
            float deltaTime = Time.deltaTime;
            m_rowAtime += deltaTime * m_timeSpeed;
            m_rowBtime += deltaTime * m_timeSpeed;
            m_xiaoXinTime += deltaTime * m_timeSpeed;
            m_daXinTime += deltaTime * m_timeSpeed;
            if (m_rowAtime >= 3 && !m_isRowAPause)
            {
                // Resetting to 0 drops any overshoot past 3 s. A new random passer joins right
                // after the front one leaves, which keeps the row length steady.
                m_rowAtime = 0;
                m_StageA.RowA.LeaveTheLine();
                m_StageA.RowA.JoinTheLine(RandomGetPasser("rowA"));
            }
            if (m_rowBtime >= 3 && !m_isRowBPause)
            {
                m_rowBtime = 0;
                m_StageA.RowB.LeaveTheLine();
                m_StageA.RowB.JoinTheLine(RandomGetPasser("rowB"));
            }

            // A bubble is skipped while an interruption or GongZiGeHigh is running, but the timer
            // keeps counting.
            if (m_xiaoXinTime >= 3 && !m_isStopGongZiGeTalk && !m_isGongZiHigh)
            {
                m_xiaoXinTime = 0;
                GongZiGeTalk();
            }
        }

    }
}
