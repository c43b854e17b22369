/*
 * Runs one level's scene. Start builds the background, the player, six animated people and other
 * props, and keeps the six in m_PersonList. While the level is playing, Update advances a timer
 * scaled by m_TimeSpeed and uses it as the six Animators' speed. Each click on one of the six
 * raises that scale and records the person. When the timer reaches m_TotalTime, Fighting starts;
 * if three distinct people are clicked first, FightLittle starts instead. Both move m_ChenTu along
 * a path whose waypoint callback changes the player's sprites and ends the level as a loss.
 * Clicking the player grants item B018001, and dropping it on m_XiaoEr runs the winning QingKe
 * sequence.
 */
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;

public class L000018 : BaseLogic
{
    private GameObject m_Player;
    private GameObject m_XiaoEr;
    private GameObject m_ZhangGui;
    private GameObject m_Person_1;
    private GameObject m_Person_2;
    private GameObject m_Person_3;
    private GameObject m_Person_4;
    private GameObject m_Person_5;
    private GameObject m_Person_6;
    private GameObject m_Wallet;
    private GameObject m_ChiFan;
    private GameObject m_ZhengChao;
    private GameObject m_ChenTu;
    private GameObject m_Fight;

    /// <summary>
    /// Holds the last person sound played. Each click on any of the six people flips it between the
    /// two paths, so successive clicks alternate sounds no matter who is clicked.
    /// </summary>
    string m_PersonSound = "sfx/Sound/L000018/喘气声";

    List<GameObject> m_PersonList = new List<GameObject>();

    /// <summary>
    /// Rewritten every playing frame in Update with m_CurTime capped at 10, so its initial value is
    /// only a placeholder.
    /// </summary>
    float m_ZhengChaoSpeed=0.2f;

    /// <summary>
    /// Threshold on the scaled timer m_CurTime, not on real seconds.
    /// </summary>
    float m_TotalTime = 20;
    float m_CurTime;
    /// <summary>
    /// Multiplier on real frame time. Each person click adds 0.2, repeats included. For example,
    /// after three clicks it is 1.1, so the timer reaches 20 after about 18 real seconds.
    /// </summary>
    float m_TimeSpeed = 0.5f;

    /// <summary>
    /// Latches once either fight coroutine has started, so Update starts at most one fight.
    /// </summary>
    bool m_IsFight = false;

    /// <summary>
    /// Makes the wallet reward from clicking the player a one-time event.
    /// </summary>
    bool isGetMoney;

    /// <summary>
    /// Distinct people clicked, with no duplicates. Update starts FightLittle when this reaches
    /// three.
    /// </summary>
    List<GameObject> m_ClickPerson = new List<GameObject>();

    int m_WayChangNum = 0;



    /// <summary>
    /// Runs base.Init before creating any trigger objects. The objects created with true are the
    /// ones the click handler reacts to.
    /// </summary>
    private void Start()
    {
        base.Init();

        var bg_t = this.CreateTriggerObject("Bg");
        // Loads every sprite under the path built from this level's id and tiles them under the
        // background object.
        var _bgs = Resources.LoadAll<Sprite>("Level/Common/Texture/Bg_" + this.levelData.id);
        DrawTiledTexture(_bgs, bg_t.transform);


        m_Player = CreateTriggerObject("Player", true);
        m_XiaoEr= CreateTriggerObject("XiaoEr", true);
        m_ZhangGui = CreateTriggerObject("ZhangGui");
        m_Person_1 = CreateTriggerObject("ZhengChao/jiroushazi", true);
        m_Person_2 = CreateTriggerObject("ZhengChao/xiangjiaonan", true);
        m_Person_3 = CreateTriggerObject("ZhengChao/dashetou", true);
        m_Person_4 = CreateTriggerObject("ZhengChao/huailaotou", true);
        m_Person_5 = CreateTriggerObject("ZhengChao/sipangzi", true);
        m_Person_6 = CreateTriggerObject("ZhengChao/zihainan", true);
        m_Wallet = CreateTriggerObject("Player/wallet");
        m_ChiFan = CreateTriggerObject("ChiFan");
        m_ZhengChao = CreateTriggerObject("ZhengChao");
        m_ChenTu = CreateTriggerObject("chentu");
        m_Fight = CreateTriggerObject("chentu/Fight");


        // The list order sets the order in which the fight coroutines iterate the people.
        m_PersonList.Add(m_Person_1);
        m_PersonList.Add(m_Person_2);
        m_PersonList.Add(m_Person_3);
        m_PersonList.Add(m_Person_4);
        m_PersonList.Add(m_Person_5);
        m_PersonList.Add(m_Person_6);


        SoundManager.instance.PlaySound("sfx/Sound/L000018/饭馆内的嘈杂声", true);

        // Initial Animator speed for all six. From the first playing frame, Update overwrites it
        // with the timer value.
        UpdateZhengChaoSuDu(0.5f);
    }

    /// <summary>
    /// With a target, sets only that object's Animator speed. With null, sets every Animator in
    /// m_PersonList.
    /// </summary>
    void UpdateZhengChaoSuDu(float speed,GameObject target=null)
    { 
        if (target != null)
        {
            target.GetComponent<Animator>().speed = speed;
        }
        else
        {
             foreach (var item in m_PersonList)
             {
                 item.GetComponent<Animator>().speed = speed;
             }            
        }
    }

    /// <summary>
    /// Dispatches by reference equality against the stored objects. Any other target only gets the
    /// base handling.
    /// </summary>
    protected override void OnPointerClick(GameObject target)
    {
        base.OnPointerClick(target);
        if(target==m_Player)
        {
            if(!isGetMoney)
            { 
                SoundManager.instance.PlaySound("sfx/Sound/L000018/获得钱袋音效", false);
                // Adds one B018001 item to the inventory, passing m_Wallet as the source object,
                // and shows the player's line as tooltip T018001.
                OnItemClickCallback(new ItemVO(levelData.allItemDic["B018001"], 1), m_Wallet);
                ToolTip.Instance.ShowToolTip("T018001", UITPTYPE.TALK, m_Player.transform.FindChild("zhujiao").gameObject, "小二，点菜！",1,3);              
                isGetMoney = true;
            }
        }
        else if(target==m_Person_1)
        {
            // Picks whichever of the two paths is not the current m_PersonSound, then stores it so
            // the next click picks the other one.
            var _tempSound = m_PersonSound == "sfx/Sound/L000018/喘气声" ? "sfx/Sound/L000018/愤怒音效" : "sfx/Sound/L000018/喘气声";
            SoundManager.instance.PlaySound(_tempSound, false);
            m_PersonSound = _tempSound;
            ToolTip.Instance.ShowToolTip("T018002", UITPTYPE.TALK, m_Person_1.GetComponent<BoxCollider2D>(), "小样，比不上路边被狗洒过尿的口香糖",0,2);
            // Speeds the timer on every click, so clicking the same person again still hastens the
            // full fight without counting toward the three.
            m_TimeSpeed += 0.2f;
            // Plays the crowd noise once more, non-looping, on top of the looping copy started in
            // Start.
            SoundManager.instance.PlaySound("sfx/Sound/L000018/饭馆内的嘈杂声", false);
            // The Contains guard keeps m_ClickPerson free of repeats, so its Count is the number
            // of distinct people clicked.
            if (!m_ClickPerson.Contains(m_Person_1))
                m_ClickPerson.Add(m_Person_1);
        }
        else if (target == m_Person_2)
        {
            // Same steps as the first person, with its own tooltip id and line.
            var _tempSound = m_PersonSound == "sfx/Sound/L000018/喘气声" ? "sfx/Sound/L000018/愤怒音效" : "sfx/Sound/L000018/喘气声";
            SoundManager.instance.PlaySound(_tempSound, false);
            m_PersonSound = _tempSound;
            ToolTip.Instance.ShowToolTip("T018003", UITPTYPE.TALK, m_Person_2.GetComponent<BoxCollider2D>(), "是畏惧我了吗。你还不快滚蛋吗", 0, 2);
            m_TimeSpeed += 0.2f;
            SoundManager.instance.PlaySound("sfx/Sound/L000018/饭馆内的嘈杂声", false);
            if (!m_ClickPerson.Contains(m_Person_2))
                m_ClickPerson.Add(m_Person_2);
        }
        else if (target == m_Person_3)
        {
            var _tempSound = m_PersonSound == "sfx/Sound/L000018/喘气声" ? "sfx/Sound/L000018/愤怒音效" : "sfx/Sound/L000018/喘气声";
            SoundManager.instance.PlaySound(_tempSound, false);
            m_PersonSound = _tempSound;
            ToolTip.Instance.ShowToolTip("T018004", UITPTYPE.TALK, m_Person_3.GetComponent<BoxCollider2D>(), "那是你的脸？长的跟芝麻饼似的，满脸麻子",0,2);
            m_TimeSpeed += 0.2f;
            SoundManager.instance.PlaySound("sfx/Sound/L000018/饭馆内的嘈杂声", false);
            if (!m_ClickPerson.Contains(m_Person_3))
                m_ClickPerson.Add(m_Person_3);
        }
        else if (target == m_Person_4)
        {
            var _tempSound = m_PersonSound == "sfx/Sound/L000018/喘气声" ? "sfx/Sound/L000018/愤怒音效" : "sfx/Sound/L000018/喘气声";
            SoundManager.instance.PlaySound(_tempSound, false);
            m_PersonSound = _tempSound;
            ToolTip.Instance.ShowToolTip("T018005", UITPTYPE.TALK, m_Person_4.GetComponent<BoxCollider2D>(), "鳖孙， 你哪里来的？脸长的跟矿泉水瓶让人踹瘪了似的。", 0, 2);
            m_TimeSpeed += 0.2f;
            SoundManager.instance.PlaySound("sfx/Sound/L000018/饭馆内的嘈杂声", false);
            if (!m_ClickPerson.Contains(m_Person_4))
                m_ClickPerson.Add(m_Person_4);
        }
        else if (target == m_Person_5)
        {
            var _tempSound = m_PersonSound == "sfx/Sound/L000018/喘气声" ? "sfx/Sound/L000018/愤怒音效" : "sfx/Sound/L000018/喘气声";
            SoundManager.instance.PlaySound(_tempSound, false);
            m_PersonSound = _tempSound;
            ToolTip.Instance.ShowToolTip("T018006", UITPTYPE.TALK, m_Person_5.GetComponent<BoxCollider2D>(), "你说你，爷爷我教你练刀，你练剑，你还上剑不练，练下贱！金剑不练，练银剑！", 0, 2);
            m_TimeSpeed += 0.2f;
            SoundManager.instance.PlaySound("sfx/Sound/L000018/饭馆内的嘈杂声", false);
            if (!m_ClickPerson.Contains(m_Person_5))
                m_ClickPerson.Add(m_Person_5);
        }
        else if (target == m_Person_6)
        {
            var _tempSound = m_PersonSound == "sfx/Sound/L000018/喘气声" ? "sfx/Sound/L000018/愤怒音效" : "sfx/Sound/L000018/喘气声";
            SoundManager.instance.PlaySound(_tempSound, false);
            m_PersonSound = _tempSound;
            ToolTip.Instance.ShowToolTip("T018007", UITPTYPE.TALK, m_Person_6.GetComponent<BoxCollider2D>(), "长得跟前列线似的,尿尿都分叉了,赶快去治治吧!! ",0,2);
            m_TimeSpeed += 0.2f;
            SoundManager.instance.PlaySound("sfx/Sound/L000018/饭馆内的嘈杂声", false);
            if (!m_ClickPerson.Contains(m_Person_6))
                m_ClickPerson.Add(m_Person_6);

        }
        else if (target == m_XiaoEr)
        {
            // Clicking m_XiaoEr directly always loses after 0.5 seconds, whether or not the wallet
            // was taken.
            LevelFinish(false, "瞅啥瞅，没钱你想咋滴？吃白饭呐？来人，把这位客观请出去！",0.5f);
        }
        
    }

    /// <summary>
    /// Accepts the drop only when its colliders include m_XiaoEr and the dragged item is B018001.
    /// Any other drop returns false and changes nothing.
    /// </summary>
    public override bool OnItemDragEnded(List<GameObject> colliderList, GameObject dragTarget)
    {
        var _isCheckRight = false;
        if (colliderList.Contains(m_XiaoEr) && dragTarget.GetComponent<UIDragItem>().itemVO.itemId == "B018001")
        {
            SoundManager.instance.PlaySound("sfx/Sound/L000018/扔了一大袋子钱", false);
            StartCoroutine(QingKe());
            _isCheckRight = true;
        }
        return _isCheckRight;
    }

    /// <summary>
    /// Yields one frame first, so the win sequence begins after the drop handler has returned.
    /// </summary>
    IEnumerator QingKe()
    {
        yield return null;        
        // Removes the player's earlier order tooltip before m_XiaoEr's reply appears.
        ToolTip.Instance.DisposeOneUnit("T018001");
        ToolTip.Instance.ShowToolTip("T018008", UITPTYPE.TALK, m_XiaoEr.transform.FindChild("xiaoer_2").gameObject, "大豪客张有忌请各位喝酒吃肉啦，还打个屁哦",0,3);
        m_XiaoEr.transform.FindChild("xiaoer").gameObject.SetActive(false);
        m_XiaoEr.transform.FindChild("xiaoer_2").gameObject.SetActive(true);
        m_Player.transform.FindChild("zhujiao").gameObject.SetActive(false);               
        // The two half-second waits stage the scene: first m_XiaoEr swaps sprites, then the people
        // group is swapped for m_ChiFan, then the final line appears and the win result follows 3
        // seconds later.
        yield return new WaitForSeconds(.5f);
        m_ZhengChao.SetActive(false);
        m_ChiFan.SetActive(true);
        m_ZhangGui.transform.FindChild("zhanggui_1").gameObject.SetActive(false);
        m_ZhangGui.transform.FindChild("zhanggui_2").gameObject.SetActive(true);
        yield return new WaitForSeconds(.5f);
        ToolTip.Instance.ShowToolTip("T018009", UITPTYPE.TALK, m_Player.transform.FindChild("zhujiaoyizishang").gameObject, "大家吃好喝好，一切费用不用担心",0,3);
        LevelFinish(true, "没有吃吃喝喝解决不了的事，如果有，就再来一顿。",3);
        
    }

    /// <summary>
    /// The base call always gets an empty dialog and a fixed 1.5 delay. The caller's dialog and
    /// delay go only to OnLevelFinish, which shows the result window.
    /// </summary>
    public override void LevelFinish(bool value, string dialog = "", float delay = 1.5F)
    {
        base.LevelFinish(value, string.Empty,1.5f);
        StartCoroutine(OnLevelFinish(value, dialog, delay));
    }

    /// <summary>
    /// Waits the caller's delay, then opens the result window with the caller's dialog text.
    /// </summary>
    IEnumerator OnLevelFinish(bool value, string dialog = "", float delay = 1.5F)
    {
        yield return new WaitForSeconds(delay);
        ShowResultWindow(value, dialog);
    }
    /// <summary>
    /// All six stop animating and tween over 0.4 seconds to the path's first waypoint, deactivating
    /// on arrival. The 0.4-second wait lets them disappear before m_Fight appears.
    /// </summary>
    IEnumerator Fighting()
    {
        yield return null;
        foreach (var item in m_PersonList)
        {
            item.GetComponent<Animator>().Stop();
            item.transform.DOLocalMove(new Vector3(0.07f, 1.38f), 0.4f).OnComplete(() =>
            {
                item.SetActive(false);
            });
        }
        yield return new WaitForSeconds(0.4f);
        m_Fight.SetActive(true);

        // Six points, indices 0 to 5, all at z = -8. ChenTuMoveCallBack keys its steps to these
        // indices.
        Vector3[] waypoints = {new Vector3(0.07f, 1.38f, -8),
                               new Vector3(3.39f, 1.12f, -8),
                               new Vector3(2.91f, -1.5f, -8),
                               new Vector3(-1.31f, -1.34f, -8),
                               new Vector3(-3.88f, -0.8f, -8),
                               new Vector3(-2.88f, 1.83f, -8)};
        var tempFight=SoundManager.instance.PlaySound("sfx/Sound/L000018/打架声", true);
        // Travels the path in 4 seconds as a Catmull-Rom curve with path resolution 10. The
        // looping fight sound is removed when the path completes.
        m_ChenTu.transform.DOPath(waypoints, 4, PathType.CatmullRom, PathMode.Full3D, 10).OnWaypointChange(ChenTuMoveCallBack).OnComplete(()=>
        {
            SoundManager.instance.RemoveSound(tempFight);
        }); 
    }

    /// <summary>
    /// Only the clicked people gather and vanish, and the child of m_Fight with the same name is
    /// destroyed. Unclicked people stop animating but stay visible.
    /// </summary>
    IEnumerator FightLittle()
    {
        yield return null;
        foreach (var item in m_PersonList)
        {
            item.GetComponent<Animator>().Stop();
            if (m_ClickPerson.Contains(item))
            {
                item.transform.DOLocalMove(new Vector3(0.07f, 1.38f), 0.4f).OnComplete(() =>
                {
                    item.SetActive(false);
                });
                GameObject.Destroy(m_Fight.transform.FindChild(item.name).gameObject);
            }
            
        }
        yield return new WaitForSeconds(0.4f);
        var tempFight = SoundManager.instance.PlaySound("sfx/Sound/L000018/打架声", true);
        m_Fight.SetActive(true);

        Vector3[] waypoints = {new Vector3(0.07f, 1.38f, -8),
                               new Vector3(3.39f, 1.12f, -8),
                               new Vector3(2.91f, -1.5f, -8),
                               new Vector3(-1.31f, -1.34f, -8),
                               new Vector3(-3.88f, -0.8f, -8),
                               new Vector3(-2.88f, 1.83f, -8)};
        m_ChenTu.transform.DOPath(waypoints, 4, PathType.CatmullRom, PathMode.Full3D, 10).OnWaypointChange(ChenTuMoveCallBack).OnComplete(()=>
        {
            SoundManager.instance.RemoveSound(tempFight);
        });
    }

    /// <summary>
    /// Receives the waypoint index reached on m_ChenTu's path. At 1 the player's sprite changes and
    /// the wallet hides, at 2 the sprite changes again, and at 5, the last point, the level is lost
    /// with the default 1.5-second delay.
    /// </summary>
    void ChenTuMoveCallBack(int number)
    {
        if (number == 1)
        {
            m_Player.transform.FindChild("zhujiao").gameObject.SetActive(false);
            m_Player.transform.FindChild("wallet").gameObject.SetActive(false);
            m_Player.transform.FindChild("zhujiao_2").gameObject.SetActive(true);
        }
        else if (number == 2)
        {
            m_Player.transform.FindChild("zhujiao_2").gameObject.SetActive(false);
            m_Player.transform.FindChild("zhujiao_tuxue").gameObject.SetActive(true);
        }
        else if (number == 5)
        {
            LevelFinish(false, "在一旁围观的吃瓜群众：张有忌，莫名奇妙的陷入了这场乱斗之中，身中数拳，口吐鲜血。");
        }
    }

    /// <summary>
    /// Nothing advances unless levelState is Playing.
    /// </summary>
    private void Update()
    {
        if(levelState==LevelState.Playing)
        { 
            var _deltaTime = Time.deltaTime;
            // For example, at 60 frames per second with m_TimeSpeed at 0.5, the timer gains about
            // 0.5 per real second.
            m_CurTime += _deltaTime*m_TimeSpeed;
            // The scaled timer doubles as Animator speed: a timer value of 4 plays the people at
            // 4x, capped at 10x.
            m_ZhengChaoSpeed = m_CurTime;
            if (m_ZhengChaoSpeed > 10f)
                m_ZhengChaoSpeed = 10f;
            UpdateZhengChaoSuDu(m_ZhengChaoSpeed);
            if(!m_IsFight)
            { 
                // The timeout check comes first, so the full fight wins if both conditions become
                // true on the same frame.
                if (m_CurTime >= m_TotalTime)
                {
                    StartCoroutine(Fighting());
                    m_IsFight = true;
                }
                else if (m_CurTime < m_TotalTime && m_ClickPerson.Count == 3)
                {
                    StartCoroutine(FightLittle());
                    m_IsFight = true;
                }
            }
        }
    }


}
