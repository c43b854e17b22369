/*
 * Runs one timed level. Start builds the scene and picks a random side for m_Xsd. Update advances
 * a clock that starts the m_Xsd visit at 4 seconds, the cold-and-sneeze scene at 15 and a final
 * throw at 30. Clicks and item drags set the flags those coroutines read when their waits end.
 * Every throw spawns a wine object: its trigger callback either loses the level or knocks m_Xsd
 * away, and reaching its target untouched wins. LevelFinish delays the result window.
 */
using System.Collections;

using System.Collections.Generic;
using DG.Tweening;
using LevelLogic;

using UnityEngine;



public class L000024 : BaseLogic

{

    GameObject m_Player;

    GameObject m_ShiFu;

    GameObject m_Xsd;

    GameObject m_Door;

    GameObject m_Frog;

    GameObject m_Jiu;

    GameObject m_Wan;

    

    //场景

    GameObject m_WhiteMark;

    GameObject m_Quite;

    GameObject m_PlayerCold;

    GameObject m_PlayerTouTing;

    GameObject m_LaoRen;



    Animator XsdAnimator;//小师弟动画



    /// <summary>
    /// whereFrom is 1 or 2 and picks the Xsd_1 or Xsd_2 object. whichXsd is -1 or 1, the sign of
    /// that object's x target.
    /// </summary>
    int whereFrom;

    int whichXsd;



    float m_time;

    /// <summary>
    /// Level clock in seconds, scaled by m_timeSpeed. Update compares it to 4, 15 and m_totalTime.
    /// </summary>
    float m_curTime = 0;

    float m_totalTime = 30;



    int m_timeSpeed = 1;

    bool m_IsFrogBeCatch= false;

    bool m_IsFindPlayer = false;

    bool m_StopTalk = false;



    /// <summary>
    /// Each m_IsStart flag makes its Update branch fire only once.
    /// </summary>
    bool m_IsStartXsdEvent = false;

    bool m_IsXsdGetFrog = false;



    bool m_IsStartSneezingEvent=false;

    bool m_IsPlayerGetJiu = false;



    bool m_IsStartThrowEvent = false;

    bool m_IsPlayerGetQuite = false;

    bool m_IsJiuNoHitAnyThing = false;



	// Use this for initialization

	void Start ()

    {

        //初始化父类方法

        Init();

        //初始化背景

        GameObject bg= CreateTriggerObject("Bg", false);       

        // Init must run first because levelData is read here and below.
        Sprite[] textSprite = Resources.LoadAll<Sprite>("Level/Common/Texture/Bg_" + levelData.id);

        DrawTiledTexture(textSprite, bg.transform, true);



        // Unity's integer Random.Range excludes the upper bound, so whereFrom is 1 or 2.
        whereFrom = Random.Range(1,3);

        if (whereFrom == 1)

        {

            whichXsd = -1;

        }

        else if (whereFrom == 2)

        {

            whichXsd = 1;

        }

        //初始化对象

        m_Player = CreateTriggerObject("Player");

        m_ShiFu = CreateTriggerObject("ShiFu");

        m_Xsd = CreateTriggerObject("Xsd_" + whereFrom);

        // The frog and wine triggers carry item records looked up by id. OnItemDragEnded later
        // checks those ids.
        m_Frog = CreateTriggerObject("Frog", true, new ItemVO(levelData.allItemDic["B024002"], 1));

        m_Jiu = CreateTriggerObject("Jiu",true, new ItemVO(levelData.allItemDic["B024003"], 1));



        m_WhiteMark = CreateTriggerObject("WhiteMark", false);



        m_Quite = CreateTriggerObject("Quite");

        m_PlayerCold = CreateTriggerObject("Player/cold");

        m_PlayerTouTing= CreateTriggerObject("Player/touting");



        m_LaoRen = CreateTriggerObject("laoren_1");



        // The white overlay fades to transparent over 2 seconds and is then deactivated.
        m_WhiteMark.GetComponent<SpriteRenderer>().DOFade(0, 2).OnComplete(()=> {

            m_WhiteMark.SetActive(false);

        });

        XsdAnimator = m_Xsd.GetComponent<Animator>();



        // ShifuTalk keeps looping until ShiFuThrowJiu sets m_StopTalk.
        StartCoroutine(ShifuTalk());

    }







    /// <summary>
    /// Started by Update at 4 seconds. m_Xsd slides to x = 7.5 * whichXsd, which is -7.5 or 7.5.
    /// Four seconds later, if no frog was dragged onto it, the level is lost. Otherwise, after half
    /// a second, m_ShiFu throws at its position, and that hit knocks it away.
    /// </summary>
    IEnumerator XsdEvent() {

        m_Xsd.SetActive(true);

        m_Xsd.transform.DOLocalMoveX(7.5f * whichXsd, 1).OnComplete(() => {

            XsdAnimator.SetInteger("Step", 1);

        });        

        yield return new WaitForSeconds(4);

        if (!m_IsXsdGetFrog)

        {

            LevelFinish(false, "师兄，你站在门外干什么呢？师傅跟师叔都在里面呢！哦，我懂了你在偷听？听啥呢？让我一起来听听看。", 0);

        }

        else {



            yield return new WaitForSeconds(0.5f);



            StartCoroutine(ShiFuThrowJiu(m_Xsd.transform.position));

        }



    }



    #region 事件响应

    protected override void OnPointerClick(GameObject target)

    {

        base.OnPointerClick(target);



        // Clicking the frog ends FrogSound's loop. m_Quite gives its item only once the sneezing
        // event has begun at 15 seconds; earlier clicks on it do nothing.
        if (target.Equals(m_Frog))

        {

            SoundManager.instance.PlaySound("sfx/Sound/L000024/蛤蟆叫", false);

            m_IsFrogBeCatch = true;

        }

        else if (target == m_Jiu) {

            SoundManager.instance.PlaySound("sfx/Sound/L000024/获得酒", false);

        }

        else if (target.Equals(m_Quite))

        {

            if (m_IsStartSneezingEvent)

            {

                SoundManager.instance.PlaySound("sfx/Sound/L000024/获得纸张", false);

                OnItemClickCallback(new ItemVO(levelData.allItemDic["B024001"], 1), m_Quite);

            }

        }

        else if (target == m_Xsd) {

            ToolTip.Instance.ShowToolTip("T024001", UITPTYPE.TALK, m_Xsd, "小师弟是个大嗓门，赶紧给他喜欢的东西。不然他就要喊了！", 0, 2);

        }



    }



    /// <summary>
    /// Repeats the croak tooltip every 8 seconds until the frog is clicked.
    /// </summary>
    IEnumerator FrogSound() {

        while (!m_IsFrogBeCatch)

        {

            ToolTip.Instance.ShowToolTip("T024002", UITPTYPE.TALK, m_Frog, "呱呱呱...！",0,2);

            yield return new WaitForSeconds(8);

        }

    }

    

    /// <summary>
    /// Shows both talkers' tooltips every 6 seconds. The loop ends on the first pass after
    /// m_StopTalk turns true, so the wait below returns at once.
    /// </summary>
    IEnumerator ShifuTalk() {

        while (!m_StopTalk)

        {

            ToolTip.Instance.ShowToolTip("T024003", UITPTYPE.TALK, m_ShiFu.transform.FindChild("shifu").gameObject, "…………",0,1);

            ToolTip.Instance.ShowToolTip("T024004", UITPTYPE.TALK, m_LaoRen, "………………", 1, 1);

            yield return new WaitForSeconds(6);

        }

        yield return new WaitUntil(() =>

        {

            return m_StopTalk;

        });

    }



    /// <summary>
    /// Started at 15 seconds. The pose and tooltip anchor depend on whether the player already sits
    /// with the charm (the dz child) or stands. Three seconds later, if no wine was given, he
    /// sneezes and m_ShiFu throws at the ddzd2 or sneezing point, and a hit there ends the level as
    /// lost.
    /// </summary>
    IEnumerator PlayerColdEvent() {

        Vector3 dzPos = m_Player.transform.FindChild("dz").transform.position;

        if (m_IsPlayerGetQuite)

        {

            m_Player.transform.GetComponent<Animator>().SetInteger("Step", 4);

            ToolTip.Instance.ShowToolTip("T024005", UITPTYPE.THINK, "冷得都静不下来了,有什么可以暖暖身子的就好了！", new Vector3(dzPos.x + 1.2f, dzPos.y + 1.8f),0,1);

        }

        else

        {

            m_Player.transform.GetComponent<Animator>().SetInteger("Step", 1);

            ToolTip.Instance.ShowToolTip("T024006", UITPTYPE.THINK, "天气是越来越冷了,有什么可以暖暖身子的就好了！", new Vector3(m_Player.transform.position.x +1.2f, m_Player.transform.position.y + 1.8f),0,1);

        }

        yield return new WaitForSeconds(3);

        if (!m_IsPlayerGetJiu)

        {

            if (m_IsPlayerGetQuite)

            {

                m_Player.transform.GetComponent<Animator>().SetInteger("Step", 5);

                SoundManager.instance.PlayDelayedSound("sfx/Sound/L000024/打喷嚏", false, 0.3f);

                ToolTip.Instance.ShowToolTip("T024007", UITPTYPE.TALK, "啊。啊。啊。阿嚏！！！", new Vector3(dzPos.x + 1.2f, dzPos.y + 1.8f), 0.7f, 1);

                StartCoroutine(ShiFuThrowJiu(m_Player.transform.FindChild("ddzd2").transform.position));

            }

            else {

                m_Player.transform.GetComponent<Animator>().SetInteger("Step", 2);

                SoundManager.instance.PlayDelayedSound("sfx/Sound/L000024/打喷嚏", false, 1.5f);

                ToolTip.Instance.ShowToolTip("T024008", UITPTYPE.TALK, "啊。啊。啊。阿嚏！！！", new Vector3(m_Player.transform.position.x + 1.2f, m_Player.transform.position.y + 1.8f), 2, 1);

                StartCoroutine(ShiFuThrowJiu(m_Player.transform.FindChild("sneezing").transform.position));

            }

        }

    }



    /// <summary>
    /// Each call spawns one wine. It stops the talk loop, warns for 2 seconds, raises the cup for
    /// 0.5 seconds, then creates the wine under this transform. Pos, TargetPos and both callbacks
    /// are set in the same frame, before the component's Start runs, so the tween goes from (-2.18,
    /// 0.71, -2) to targetPos with the handlers already attached.
    /// </summary>
    IEnumerator ShiFuThrowJiu(Vector3 targetPos) {

        m_StopTalk = true;

        ToolTip.Instance.ShowToolTip("T024009", UITPTYPE.TALK, m_ShiFu.transform.FindChild("shifu").gameObject, "道兄，门外好像有人偷听",0,1);

        yield return new WaitForSeconds(2);

        SoundManager.instance.PlaySound("sfx/Sound/L000024/拿起酒杯", false);

        m_ShiFu.transform.GetComponent<Animator>().SetInteger("Step", 1);

        yield return new WaitForSeconds(0.5f);

        SoundManager.instance.PlaySound("sfx/Sound/L000024/投掷声", false);

        GameObject wine = GameManager.instance.Instantiate(Resources.Load<GameObject>("Level/" + levelData.id + "/Wine"), transform, true);

        wine.AddComponent<L000024Jiu>();

        wine.name = "Wine";

        wine.GetComponent<L000024Jiu>().Pos = new Vector3(-2.18f, 0.71f, -2f);

        wine.GetComponent<L000024Jiu>().TargetPos = targetPos;

        wine.GetComponent<L000024Jiu>().onJiuFlyTriggerEvent += JiuHitTriggerEvent;

        wine.GetComponent<L000024Jiu>().onJiuFlyFinish += JiuFlyFinish;

    }



    /// <summary>
    /// Called for each collider tagged Collision that the wine enters. touting, sneezing and ddzd2
    /// end the level as lost; the touting message depends on whether the sneezing event had begun.
    /// An Xsd hit knocks it to x = 12 or -12 and shows the m_Jiu pickup. DOKill without completion
    /// stops the tween, so its OnComplete, and with it JiuFlyFinish, does not run after such a hit.
    /// </summary>
    public void JiuHitTriggerEvent(GameObject other, GameObject selfGo) {

        if (other.name == "touting")

        {

            SoundManager.instance.PlaySound("sfx/Sound/L000024/命中音效", false);

            SoundManager.instance.PlayDelayedSound("sfx/Sound/L000024/人体倒地", false, 0.3f);

            SoundManager.instance.PlayDelayedSound("sfx/Sound/L000024/受伤", false, 0.3f);

            m_Player.transform.GetComponent<Animator>().SetInteger("Step", 4);

            

            if (m_IsStartSneezingEvent)

            {

                LevelFinish(false, "我的天哪，师傅居然如此的机警，果真是一代高人啊，对环境的感知能力远在我之上啊，佩服佩服！", 1.5f);

            }

            else {

                LevelFinish(false, "哎哟，我的小师弟呀，这次你可把我害惨了，都怨你，我要被师傅关禁闭了。", 1.5f);

            }

            selfGo.transform.DOKill();



        }

        else if (other.name == "Xsd_2")

        {

            // Knocked away to his own side, the junior drops the wine for the hero to take.
            XsdAnimator.SetInteger("Step", 3);

            m_Xsd.transform.DOLocalMoveX(12, 0.4f);

            m_Jiu.SetActive(true);

            selfGo.transform.DOKill();

        }

        else if (other.name == "Xsd_1")

        {

            XsdAnimator.SetInteger("Step", 3);

            m_Xsd.transform.DOLocalMoveX(-12, 0.4f);

            m_Jiu.SetActive(true);

            selfGo.transform.DOKill();



        }

        else if (other.name == "sneezing" || other.name =="ddzd2") {

            LevelFinish(false, "唉，真倒霉，居然打喷嚏了，想不到我张有忌也会有身体不好的时候。人果然要服老呀！",1.5f);

            selfGo.transform.DOKill();

        }

        // For any tagged collider, matched or not, a hit effect and a sound play, m_ShiFu's pose
        // resets and the wine is destroyed.
        GameObject go = GameManager.instance.Instantiate(Resources.Load<GameObject>("Level/Common/Effect/FeiBiaoHit"),null);

        go.transform.SetParent(gameObject.transform.FindChild("Effect").transform);

        go.transform.localPosition = other.transform.position;

        

        SoundManager.instance.PlaySound("sfx/Sound/L000024/飞镖", false);

        m_ShiFu.transform.GetComponent<Animator>().SetInteger("Step", 0);

        if (selfGo != null) {

            Destroy(selfGo);

        }

    }



    /// <summary>
    /// The wine reached its target without a matched hit killing its tween, so the level is won.
    /// For the 30-second throw at (-11, 0, -2), this is the outcome when nothing intercepts it.
    /// </summary>
    public void JiuFlyFinish(GameObject selfGo) {

        m_IsJiuNoHitAnyThing = true;

        LevelFinish(true, "哈哈，我张有忌果然是一表人才，人中之龙啊，能够这么顺利的躲开师傅的暗器，连我都佩服我自己，老铁门赶紧双击一波6666啊。", 1.5f);



        if (selfGo != null)

        {

            Destroy(selfGo);           

        }





    }





    /// <summary>
    /// Returns whether the dragged item is consumed. Only the first of the four targets found in
    /// colliderList is checked, in this order, so an item over both m_Xsd and m_PlayerCold is
    /// judged against m_Xsd alone.
    /// </summary>
    public override bool OnItemDragEnded(List<GameObject> colliderList, GameObject dragTarget)

    {

        bool itemIsUsed = false;



        if (colliderList.Contains(m_Xsd))

        {

            if (dragTarget.GetComponent<UIDragItem>().itemVO.itemId == "B024002")//小师弟喜欢的礼物：青蛙

            {

                SoundManager.instance.PlaySound("sfx/Sound/L000024/蛤蟆叫", false);

                XsdAnimator.SetInteger("Step", 2);

                m_IsXsdGetFrog = true;

                itemIsUsed = true;

            }

            

        }

        else if (colliderList.Contains(m_PlayerCold))

        {            

            // Wine on the standing player sets m_IsPlayerGetJiu, which PlayerColdEvent reads after
            // its 3-second wait to skip the sneeze.
            if (dragTarget.GetComponent<UIDragItem>().itemVO.itemId == "B024003")//给主角酒

            {

                SoundManager.instance.PlaySound("sfx/Sound/L000024/喝水", false);

                m_IsPlayerGetJiu = true;

                m_Player.transform.GetComponent<Animator>().SetInteger("Step", 0);

                itemIsUsed = true;

            }

        }

        else if (colliderList.Contains(m_Player.transform.FindChild("dz").gameObject))

        {

            // The same as the branch above, but for the seated pose, hence Step 41.
            if (dragTarget.GetComponent<UIDragItem>().itemVO.itemId == "B024003")//给主角酒

            {

                SoundManager.instance.PlaySound("sfx/Sound/L000024/喝水", false);

                m_IsPlayerGetJiu = true;

                m_Player.transform.GetComponent<Animator>().SetInteger("Step", 41);

                itemIsUsed = true;

            }

        }

        else if (colliderList.Contains(m_PlayerTouTing)

            && dragTarget.GetComponent<UIDragItem>().itemVO.itemId == "B024001")//给主角加上静字符

        {

            // The charm works only once; a second drop returns false.
            if (!m_IsPlayerGetQuite) {

                m_IsPlayerGetQuite = true;

                SoundManager.instance.PlaySound("sfx/Sound/L000024/使用静字符", false);

                SoundManager.instance.PlayDelayedSound("sfx/Sound/L000024/坐下音效", false,0.5f);

                m_Player.transform.GetComponent<Animator>().SetInteger("Step", 3);

                itemIsUsed = true;

            }

        }

        return itemIsUsed;

    }

    #endregion



    public override void LevelFinish(bool value, string dialog = "", float delay = 1.5f)

    {

        // The base call gets an empty dialog; the given text appears later in the delayed result
        // window.
        base.LevelFinish(value,string.Empty);

        StartCoroutine(OnLevelFinish( value, dialog, delay));

    }



    IEnumerator OnLevelFinish(bool value, string dialog = "", float delay = 1.5f)

    {

        // Waits delay seconds so hit sounds and animations play before ShowResultWindow.
        yield return new WaitForSeconds(delay);

        ShowResultWindow(value, dialog);

    }



    void Update() {

        // The clock and events advance only while levelState is START.
        if (levelState == LevelState.START)

        {

            float deltaTime = Time.deltaTime;

            m_curTime += deltaTime * m_timeSpeed;



            // The else-if chain starts at most one event per frame. Once a branch's flag is set,
            // the chain falls through to the next threshold.
            if (m_curTime >= 4&& !m_IsStartXsdEvent)

            {

                m_IsStartXsdEvent = true;

                StartCoroutine(XsdEvent());

            }

            else if (m_curTime >= 15 && !m_IsStartSneezingEvent)

            {

                m_IsStartSneezingEvent = true;

                StartCoroutine(PlayerColdEvent());

            }

            else if (m_curTime >= m_totalTime && !m_IsStartThrowEvent)

            {

                m_IsStartThrowEvent = true;

                // If the level is still running at m_totalTime, the wine is thrown at a fixed
                // point, and reaching it untouched wins.
                StartCoroutine(ShiFuThrowJiu(new Vector3(-11f,0,-2)));

            }

        }

    }

}
