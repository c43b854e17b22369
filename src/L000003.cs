/*
 * Runs one level as a click-and-drag puzzle in which the player waits by a door with a housekeeper
 * behind it. Clicking the player drops the money item, clicking the money sets a flag, and
 * knocking with that flag set opens the door for three seconds. Dragging item B003001 onto the
 * open door moves the door to the paid state, which calls LevelFinish(true) and plays the success
 * sequence. Jumping from the eave or from any jump area, knocking without the flag, or clicking a
 * door that is not closed each end the level as a failure. m_doorState and isGetMoney are the
 * shared state that every handler checks.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;

public class L000003 : BaseLogic
{
    #region 对象
    
    private GameObject m_Player;
    private GameObject m_Eave;
    private GameObject m_Door;
    /// <summary>
    /// This is separate from the "Man" child under m_Door that SetDoorState toggles. It starts
    /// hidden and is only shown and walked out during the success sequence.
    /// </summary>
    private GameObject m_HouseKeeper;
    /// <summary>
    /// It carries one unit of item B003001 and stays hidden until the player is clicked.
    /// </summary>
    private GameObject m_Money;
    private GameObject m_LaJiao;
    private GameObject m_HuoTui;

    #endregion

    #region 变量

    private const float PLAYER_DROP_POS_Y = -2.57f;

    private const float MONEY_DROP_POS_Y = -4f;

    private enum DOOR_STATE
    {
        close,//关闭
        open,//打开
        open_man_money,//开门人拿着钱
        open_man_out,//开门
    }
    /// <summary>
    /// Door clicks, the drag handler and OnDoorOpen all branch on this value, so it must only
    /// change through SetDoorState.
    /// </summary>
    private DOOR_STATE m_doorState = DOOR_STATE.close;

    //是否拿到钱
    private bool isGetMoney = false;

    //跳跃区域
    private Transform JumpArea1;
    private Transform JumpArea2;
    private Transform JumpArea3;
    private Transform JumpArea4;
    private Transform JumpArea5;

    #endregion

    /// <summary>
    /// The objects must exist before SetDoorState runs, because SetDoorState looks up the
    /// DoorClose, DoorOpen and Man children of m_Door. SetDoorState(close) leaves only DoorClose
    /// visible.
    /// </summary>
    void Start()
    {
        Init();

        m_Player = CreateTriggerObject("Player");
        m_Eave = CreateTriggerObject("Eave");
        m_Door = CreateTriggerObject("Door");
        m_HouseKeeper = CreateTriggerObject("HouseKeeper", false);
        m_Money = CreateTriggerObject("Money", true, new ItemVO(levelData.allItemDic["B003001"], 1));
        m_LaJiao = CreateTriggerObject("LaJiao");
        m_HuoTui = CreateTriggerObject("HuoTui");

        //添加背景图
        Transform TF_Bg = CreateTriggerObject("Bg", false).transform;
        Sprite[] SpArr_Bg = Resources.LoadAll<Sprite>("Level/Common/Texture/Bg_" + levelData.id);
        DrawTiledTexture(SpArr_Bg, TF_Bg);

        m_HouseKeeper.SetActive(false);
        m_Money.SetActive(false);
        PlayPlayerAni("Idle");
        SetDoorState(DOOR_STATE.close);

        JumpArea1 = CreateTriggerObject("JumpArea1").transform;
        JumpArea2 = CreateTriggerObject("JumpArea2").transform;
        JumpArea3 = CreateTriggerObject("JumpArea3").transform;
        JumpArea4 = CreateTriggerObject("JumpArea4").transform;
        JumpArea5 = CreateTriggerObject("JumpArea5").transform;

        // The hint sits 1.5 units right of and 0.5 units above the player. Its id T003006 is
        // disposed when the player is first clicked.
        ToolTip.Instance.ShowToolTip("T003006", UITPTYPE.TALK, "感觉裤腰袋里有点什么……", new Vector3(m_Player.transform.position.x + 1.5f,
                                                m_Player.transform.position.y + 0.5f, m_Player.transform.position.z)); 


    }

    /// <summary>
    /// This jump always fails. After a 0.2 s crouch, a CatmullRom path runs through (+1.5, +1) to
    /// (+3, -5) from the player over 1 s, and Fall plays at 0.9 s, just before the path ends.
    /// </summary>
    IEnumerator DoJumpFromEave()
    {
        SoundManager.instance.PlaySound("sfx/Sound/L000003/利用轻功");

        levelState = LevelState.progress;

        PlayPlayerAni("Squat");
        yield return new WaitForSeconds(0.2f);
        PlayPlayerAni("Jump");
        SoundManager.instance.PlaySound("sfx/Sound/L000003/直接跳下来");

        Vector3 pos = m_Player.transform.localPosition;
        Vector3[] path = new Vector3[2];
        path[0] = new Vector3(pos.x + 1.5f, pos.y + 1f, pos.z);
        path[1] = new Vector3(pos.x + 3f, pos.y - 5f, pos.z);
        m_Player.transform.DOPath(path, 1f, PathType.CatmullRom);

        yield return new WaitForSeconds(0.9f);
        PlayPlayerAni("Fall");
        SoundManager.instance.PlaySound("sfx/Sound/L000003/跳下来磕到蛋了");
        SoundManager.instance.PlayDelayedSound("sfx/Sound/L000003/惨叫音效");
        LevelFinish(false, "这才第3关，我还没学习轻功呢，你这个玩家能不能要求不要这么高啊！");
    }

    /// <summary>
    /// This jump always fails. If the area lies left of the player, for example player x 2 and area
    /// x -1, the scale flips to (-1,1,1) so the player faces left. The player then walks to the
    /// area's x in 0.5 s, crouches for 0.2 s and drops to its y over 0.6 s with InBack easing.
    /// </summary>
    IEnumerator DoJumpFromArea(Transform ts)
    {
        levelState = LevelState.progress;

        SoundManager.instance.PlaySound("sfx/Sound/L000003/利用轻功");

        Transform Player = m_Player.transform;
        if (Player.localPosition.x > ts.localPosition.x)
        {
            Player.localScale = new Vector3(-1, 1, 1);
        }
        Player.DOLocalMoveX(ts.localPosition.x, 0.5f);

        yield return new WaitForSeconds(0.5f);

        PlayPlayerAni("Squat");
        yield return new WaitForSeconds(0.2f);
        PlayPlayerAni("Jump");
        SoundManager.instance.PlaySound("sfx/Sound/L000003/直接跳下来");

        Player.DOLocalMoveY(ts.localPosition.y, 0.6f).SetEase(Ease.InBack);

        yield return new WaitForSeconds(0.6f);
        PlayPlayerAni("Fall");
        SoundManager.instance.PlaySound("sfx/Sound/L000003/跳下来磕到蛋了");
        SoundManager.instance.PlayDelayedSound("sfx/Sound/L000003/惨叫音效");
        LevelFinish(false, "这才第3关，我还没学习轻功呢，你这个玩家能不能要求不要这么高啊！", 1.5f);
    }

    /// <summary>
    /// The base handler runs first, then at most one branch below fires, tested in the order shown.
    /// </summary>
    protected override void OnPointerClick(GameObject target)
    {
        base.OnPointerClick(target);

        if (target.Equals(m_Eave))
        {
            StartCoroutine(DoJumpFromEave());
        }
        else if (target.Equals(m_Player))
        {
            // The activeSelf guard drops the money only once. Later clicks on the player do
            // nothing here because the money stays active.
            if (!m_Money.activeSelf)
            {
                ToolTip.Instance.DisposeToolTip("T003006");
                SoundManager.instance.PlaySound("sfx/Sound/L000003/扔钱");

                m_Money.SetActive(true);
                Vector3 pos = m_Money.transform.localPosition;

                // The money falls to y = -4 over 3 s, then its spin animation stops so it lies
                // still on the ground.
                m_Money.transform.DOLocalMove(new Vector3(pos.x, MONEY_DROP_POS_Y, pos.z), 3f).SetEase(Ease.Flash).OnComplete(() =>
                {
                    m_Money.transform.FindChild("Ani").GetComponent<Animator>().Stop();
                });
            }
        }
        else if (target.Equals(m_Door))
        {
            // A knock only counts when the door is closed. Clicking it in any other state (open,
            // paid or out) fails the level with the thief line.
            if (m_doorState == DOOR_STATE.close)
            {
                SoundManager.instance.PlaySound("sfx/Sound/L000003/敲门");
                if (isGetMoney)
                {
                    StartCoroutine(OnDoorOpen());
                }
                else
                {
                    LevelFinish(false, "三更半夜过来敲门，肯定不是什么好事，门卫来人，给我打！", 1.2f);
                }
            }
            else
            {
                LevelFinish(false, "来，来，来，来人啊，有小偷啊，有小偷来偷东西了啊！", 1.2f);
            }
        }
        else if (target == m_Money)
        {
            // This only sets the flag that allows a knock to open the door. The drag handler
            // separately checks the dragged item's id.
            isGetMoney = true;
            SoundManager.instance.PlaySound("sfx/Sound/L000003/捡钱");
        }
        else if (target == JumpArea1.gameObject || target == JumpArea2.gameObject || target == JumpArea3.gameObject
            || target == JumpArea4.gameObject || target == JumpArea5.gameObject)
        {
            StartCoroutine(DoJumpFromArea(target.transform));
        }
        else if (target == m_LaJiao)
        //二荆条辣椒
        {
            ToolTip.Instance.ShowToolTip("T003001", UITPTYPE.THINK, m_LaJiao, "这是一串二荆条辣椒，吃下去之后能让人精力无穷。", 0f, 2f);
        }
        else if (target == m_HuoTui)
        {
            ToolTip.Instance.ShowToolTip("T003002", UITPTYPE.THINK, m_HuoTui, "这是一串火腿，吃下去之后能让人精力无穷。", 0f, 2f);
        }
    }

    /// <summary>
    /// The drop succeeds only when it touches the door, the item is B003001 and the door is still
    /// open within OnDoorOpen's 3 s window. The method returns true only in that case.
    /// </summary>
    public override bool OnItemDragEnded(List<GameObject> colliderList, GameObject dragTarget)
    {
        bool useResult = false;

        //如果拖到门
        if (colliderList.Contains(m_Door) && dragTarget.GetComponent<UIDragItem>().itemVO.itemId == "B003001"
            && m_doorState == DOOR_STATE.open)
        {
            SoundManager.instance.PlaySound("sfx/Sound/L000003/付钱音效");
            // The success finish starts inside SetDoorState, not here.
            SetDoorState(DOOR_STATE.open_man_money);
            useResult = true;
        }

        return useResult;
    }

    /// <summary>
    /// The base call always receives an empty dialog and a 1.5 s delay. The caller's dialog and
    /// delay go to OnLevelFinish, which shows the result window itself.
    /// </summary>
    public override void LevelFinish(bool value, string dialog = "", float delay = 1.5f)
    {
        base.LevelFinish(value,string.Empty, 1.5f);
        StartCoroutine(OnLevelFinish( value,dialog , delay));
    }

    /// <summary>
    /// On success the steps are: wait 0.5 s, open the door, walk the housekeeper 2.3 units right
    /// over 1.2 s and stop its Animator at 1.1 s, crouch for 0.2 s, jump, and at 0.9 s climb down
    /// 3.5 units over 1.3 s. That adds up to about 4 s, so with the 0.5 s delay passed from
    /// SetDoorState the window appears after about 4.5 s. On failure the coroutine only waits for
    /// the delay.
    /// </summary>
    IEnumerator OnLevelFinish(bool value,string dialog = "", float delay = 1.5f)
    {
        if(value)
        {
            yield return new WaitForSeconds(0.5f);
            SetDoorState(DOOR_STATE.open_man_out);

            m_HouseKeeper.SetActive(true);
            Vector3 pos = m_HouseKeeper.transform.localPosition;
            m_HouseKeeper.transform.DOLocalMove(new Vector3(pos.x + 2.3f, pos.y, pos.z), 1.2f).SetEase(Ease.InOutBack);

            yield return new WaitForSeconds(1.1f);
            m_HouseKeeper.GetComponent<Animator>().Stop();

            SoundManager.instance.PlaySound("sfx/Sound/L000003/利用轻功");

            PlayPlayerAni("Squat");
            yield return new WaitForSeconds(0.2f);
            PlayPlayerAni("Jump");

            pos = m_Player.transform.localPosition;
            Vector3[] path = new Vector3[2];
            path[0] = new Vector3(pos.x + 2f, pos.y + 1f, pos.z);
            path[1] = new Vector3(pos.x + 4f, pos.y - 2f, pos.z);
            // The path leads from the player through (+2, +1) to (+4, -2). The climb below starts
            // from wherever the player is at 0.9 s, just before the path finishes.
            m_Player.transform.DOPath(path, 1f, PathType.CatmullRom).SetEase(Ease.Linear);

            yield return new WaitForSeconds(0.9f);
            SoundManager.instance.PlaySound("sfx/Sound/L000003/爬木梯下来");
            PlayPlayerAni("Climb");
            pos = m_Player.transform.localPosition;
            m_Player.transform.DOLocalMove(new Vector3(pos.x, pos.y - 3.5f, pos.z), 1.3f).SetEase(Ease.Linear);

            yield return new WaitForSeconds(1.3f);
            SoundManager.instance.PlaySound("sfx/Sound/L000003/落地声");
            PlayPlayerAni("Idle");
        }

        yield return new WaitForSeconds(delay);

        ShowResultWindow(value, dialog);
    }

    void Update()
    {

    }

    /// <summary>
    /// The player's Animator sits on a child named "Ani" and is looked up again on every call.
    /// </summary>
    private void PlayPlayerAni(string ani)
    {
        m_Player.transform.FindChild("Ani").GetComponent<Animator>().Play(ani);
    }

    /// <summary>
    /// 设置门状态
    /// </summary>
    /// <param name="state"></param>
    private void SetDoorState(DOOR_STATE state)
    {
        // Every visual is hidden first, so each state shows only its own parts no matter which
        // state came before.
        m_doorState = state;

        GameObject DoorClose = m_Door.transform.FindChild("DoorClose").gameObject;
        GameObject DoorOpen = m_Door.transform.FindChild("DoorOpen").gameObject;
        GameObject HouseKeeper = m_Door.transform.FindChild("Man").gameObject;
        DoorClose.SetActive(false);
        DoorOpen.SetActive(false);
        HouseKeeper.SetActive(false);
        HouseKeeper.transform.FindChild("Money").gameObject.SetActive(false);

        if (m_doorState == DOOR_STATE.close)
        {
            DoorClose.SetActive(true);
        }
        else if (m_doorState == DOOR_STATE.open)
        {
            DoorOpen.SetActive(true);
            HouseKeeper.SetActive(true);
        }
        else if (m_doorState == DOOR_STATE.open_man_money)
        {
            DoorOpen.SetActive(true);
            HouseKeeper.SetActive(true);
            // In the paid state the Man swaps its sprite, moves to a fixed local position and
            // shows its Money child.
            HouseKeeper.GetComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>(resPath + "Texture/HouseKeeper/nayinpiao");
            HouseKeeper.transform.localPosition = new Vector3(-0.47f, 0.33f, -1);
            HouseKeeper.transform.FindChild("Money").gameObject.SetActive(true);

            // Every entry into the paid state ends the level as a success with a 0.5 s result
            // delay.
            LevelFinish(true, "其实爬楼梯的姿势也挺销魂的：）", 0.5f);
        }
        else if (state == DOOR_STATE.open_man_out)
        {
            // Only the open door shows here. The Man stays hidden while m_HouseKeeper walks out in
            // its place.
            DoorOpen.SetActive(true);
        }
    }


    /// <summary>
    /// The door opens 1.2 s after the knock and stays open for 3 s. It closes only if it is still
    /// plainly open, so a payment made within the window is not undone.
    /// </summary>
    IEnumerator OnDoorOpen()
    {
        yield return new WaitForSeconds(1.2f);
        SetDoorState(DOOR_STATE.open);
        yield return new WaitForSeconds(3f);

        if (m_doorState == DOOR_STATE.open)
        {
            SetDoorState(DOOR_STATE.close);
        }
    }
}
