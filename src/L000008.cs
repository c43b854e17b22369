/*
 * Runs a two-stage level. Start builds StageA and StageB on the same root object and shows StageA.
 * Clicks and item drags are forwarded to whichever stage curStageName selects. The stages call
 * back into GuardFindPlayer and PlayerGetBaoShi, which play short tween and sound sequences and
 * then end the level. Every level end goes through the overridden LevelFinish, which shows the
 * result window after the given delay.
 */
using DG.Tweening;
using UnityEngine;
using L000008Stage;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// 数据要与主流程分开。
///     原则上主流程只提供舞台切换的逻辑。
///     所有舞台的细节逻辑都通过观察者模式推向舞台类
/// 每个舞台也应该进一步划分为观察者子类。
///     原则上每个子类只应该关心其父类提供的数据和api
///     这样就达到了层级间无缝切换的逻辑框架。
/// </summary>
public class L000008 : BaseLogic
{
    StageA m_StageA;
    StageB m_StageB;
    /// <summary>
    /// Only "StageA" is tested anywhere; any other value, including null, selects StageB.
    /// </summary>
    string m_curStageName;

    /// <summary>
    /// 外部调用者使用curStageName进行切换
    /// </summary>
    public string curStageName
    {
        get
        {
            return m_curStageName;
        }

        set
        {
            // The setter toggles both stage roots so that exactly one is active. It dereferences
            // m_StageA and m_StageB, so it must not run before Start has built them.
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
    /// 内部通过curStage访问私有成员来降低代码编写量
    /// </summary>
    L000008Stage.IStage curStage
    {
        get
        {
            if (m_curStageName == "StageA")
                return m_StageA;
            else
                return m_StageB;
        }
    }

    void Start()
    {
        base.Init();

        // Each stage constructor finds its own child root and trigger objects under this object.
        m_StageA = new StageA(this.gameObject);
        m_StageB = new StageB(this.gameObject);

        curStageName = "StageA";
    }


    // Update is called once per frame
    void Update()
    {

    }

    protected override void OnPointerClick(GameObject target)
    {
        base.OnPointerClick(target);

        curStage.OnPointerClick(target);
    }

    public override bool OnItemDragEnded(List<GameObject> colliderList, GameObject dragTarget)
    {
        // The base handler is not called here, so the current stage's return value is the whole
        // answer.
        return curStage.OnItemDragEnded(colliderList, dragTarget);
    }

    /// <summary>
    /// L000008的特殊逻辑：需要添加获取成功前的演出工作，所以重写了父类的逻辑，
    /// 把LevelFinish调用延时了
    /// </summary>
    public override void LevelFinish(bool value, string dialog = "", float delay = 1.5F)
    {
        base.LevelFinish(value, dialog, delay);

        // The coroutine waits delay seconds before calling ShowResultWindow, so callers pass 1.5
        // to let their tween play first.
        StartCoroutine(OnLevelFinish(value, dialog, delay));
    }

    IEnumerator OnLevelFinish(bool value, string dialog = "", float delay = 1.5F)
    {
        yield return new WaitForSeconds(delay);

        ShowResultWindow(value, dialog);
    }

    /// <summary>
    /// [Event]守卫终于发现玩家了，准备抓捕。
    /// </summary>
    public void GuardFindPlayer()
    {
        levelState = LevelState.progress;
        StartCoroutine(DoGuardFindPlayer());
    }

    IEnumerator DoGuardFindPlayer()
    {
        Transform guardTrans = m_StageA.Guard.transform;
        Transform playerTrans = m_StageA.Player.transform;

        // The guard slides to 2 units left of the player over 0.6 s. The zero wait below only
        // yields, so the loss is announced while the tween runs, and the 1.5 s delay covers it.
        guardTrans.DOLocalMoveX(playerTrans.localPosition.x - 2.00F, 0.6F).SetEase(Ease.Linear);
        yield return new WaitForSeconds(0.0F);

        LevelFinish(false, "谁这么缺德，这么阴损，居然在画后面还要放一个铃铛，到底是谁想出来的……", 1.5F);

    }

    /// <summary>
    /// [Event]玩家取回宝石，手忙脚乱的时候被箭射中
    /// </summary>
    public void PlayerGetBaoShi()
    {
        levelState = LevelState.progress;
        StartCoroutine(DoPlayerGetBaoShi());
    }

    IEnumerator DoPlayerGetBaoShi()
    {
        Transform playerTrans = m_StageA.Player.transform;

        ToolTip.Instance.ShowToolTip("T008001", UITPTYPE.TALK, playerTrans.gameObject, "哈哈哈，终于到手了！！！", 0.0f, 1.0f);

        yield return new WaitForSeconds(1.0F);

        // Setting the x scale to -1 mirrors the player to face the direction it is about to run.
        playerTrans.localScale = new Vector3(-1, 1, 1);

        // StageA sets isJiguanFengZhu when item B008004 is dropped on ShuJiGuanArea. Without it,
        // the player runs for 0.3 s to x -5.34 and is hit.
        if (!m_StageA.isJiguanFengZhu)
        {
            playerTrans.DOLocalMoveX(-5.34F, 0.3F).SetEase(Ease.Linear);

            yield return new WaitForSeconds(0.3F);

            SoundManager.instance.PlaySound("sfx/Sound/L000008/被箭击中", false);

            CameraShake();

            GameObject hitBAM = GameManager.instance.Instantiate(Resources.Load<GameObject>("Level/Common/Effect/HitBAM"), null, true);
            hitBAM.transform.parent = m_StageA.gameObject.transform;
            hitBAM.transform.localPosition = new Vector3(playerTrans.localPosition.x, playerTrans.localPosition.y, -5.00F);
            LevelFinish(false, "嗨呀，好气，居然把飞镖放在这里，真是贱呀（开发者语：小忌忌，来打我呀）", 1.5F);
        }
        else
        {
            playerTrans.DOLocalMoveX(-11.81F, 1.0F).SetEase(Ease.Linear);

            // The winning run is a 1 s tween, shorter than the 1.5 s result delay, so it finishes
            // before the window opens.
            LevelFinish(true, "哈哈哈，小爷我身手矫健吧，这种雕虫小技，不足挂齿，不足挂齿，哈哈哈。", 1.5F);

        }
    }

}
