/*
 * Drives a two-stage level. Start builds StageA and StageB once, and curStageName keeps one of
 * them active. Clicks and item drops are forwarded to whichever stage is current. The stages call
 * back into the public methods here, which run coroutine cutscenes (the guards fighting, stones
 * thrown, guards attacking, the run into the house) that move sprites with DOTween, play sounds
 * and shake the camera. Each cutscene sets levelState to progress. The fight is the only one here
 * that sets it back to normal; the others end in LevelFinish, which reports the result and opens
 * the result window after a delay.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;
using L000006Stage;

public class L000006 : BaseLogic
{
    #region 属性及其方法
    /// <summary>
    /// Both stages are created once in Start and live for the whole level, so flags such as
    /// StageB.isKnifeUse survive moving between the stages.
    /// </summary>
    StageA m_StageA;//第一场景
    StageB m_StageB;//第二场景

    /// <summary>
    /// Any value other than exactly "StageA" is treated as StageB, both by the setter and by
    /// curStage.
    /// </summary>
    string m_curStageName;
    /// <summary>
    /// 获取当前场景名字
    /// </summary>
    public string curStageName
    {
        get
        {
            return m_curStageName;
        }
        set
        {
            m_curStageName = value;
            // Setting the name also swaps which stage root is active, so the assignment in Start
            // hides StageB from the outset.
            if (value == "StageA")
            {
                m_StageA.gameObject.SetActive(true);
                m_StageB.gameObject.SetActive(false);
            }
            else
            {
                //场景转换的时候，要remove掉施放的特效。
                DisplayManager.RemoveAllChildren(m_StageA.gameObject.transform.FindChild("Effect").gameObject);

                m_StageA.gameObject.SetActive(false);
                m_StageB.gameObject.SetActive(true);

                //把第二幕里的守卫绳子割断
                if (m_StageB.isKnifeUse)
                {
                    // Runs every time StageB is shown after the knife was used, so a return from
                    // StageA brings the guard back in the cut-rope state.
                    m_StageB.ShouWei.transform.GetChild(0).GetComponent<Animator>().Play("ShouWeiDuan");
                }
            }
        }
    }

    //获取当前场景
    IStage curStage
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
        // Init runs before the stages are built, because their constructors read levelData and
        // call CreateTriggerObject on this object.
        base.Init();

        // Each stage finds its own child root under this GameObject and gets this L000006 back
        // through GetComponent.
        m_StageA = new StageA(this.gameObject);
        m_StageB = new StageB(this.gameObject);
        curStageName = "StageA";
    }

    void Update()
    {
        // Only StageA has per-frame logic (the idle chatter timer), and it pauses while a cutscene
        // holds levelState at progress.
        if (levelState == LevelState.normal)
        {
            if (curStage == m_StageA)
            {
                m_StageA.Update();
            }
        }
    }

    #endregion

    #region 鼠标点击和拖动事件

    protected override void OnPointerClick(GameObject target)
    {
        // The base handler runs first; after that the click goes only to the active stage.
        base.OnPointerClick(target);
        curStage.OnPointerClick(target);
    }

    public override bool OnItemDragEnded(List<GameObject> colliderList, GameObject dragTarget)
    {
        // Returns the active stage's answer, which is true only when that stage handled the
        // dragged item on that target.
        return curStage.OnItemDragEnded(colliderList, dragTarget);
    }
    #endregion

    #region 敌人相互攻击
    /// <summary>
    /// Reached when the coins are dropped on a guard or on the drop spot in StageA. Setting
    /// progress stops StageA.Update until DoAttack restores normal.
    /// </summary>
    public void EnemyAttackEachOther()
    {
        //正在播放打架的音效
        SoundManager.instance.PlaySound("sfx/Sound/L000006/打架声");
        levelState = LevelState.progress;
        StartCoroutine(DoAttack());
    }

    /// <summary>
    /// The timeline is a 0.5 s pause after the sprite swap, a 0.2 s slide together, then three hits
    /// with 0.4 s gaps after the first two. That is about 1.5 s in all before the coins vanish.
    /// </summary>
    IEnumerator DoAttack( )
    {
        // A new coin pouch is spawned as bait between the guards; at the end it is hidden, not
        // destroyed.
        GameObject qianBao = GameManager.instance.Instantiate(Resources.Load<GameObject>(resPath + "QianBao"), null);
        qianBao.transform.localPosition = new Vector3(0.7f, -2.76f, -2f);

        Transform enemy1 = m_StageA.Enemy1.transform;
        Transform enemy2 = m_StageA.Enemy2.transform;
        Transform dajia = m_StageA.DaJia.transform;

        enemy1.GetComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>(this.resPath + "Texture/StageA/shouweikandao");
        // The negative x scale mirrors the first guard so the two guards face each other.
        enemy1.localScale = new Vector3(-1, 1, 1);
        enemy2.GetComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>(this.resPath + "Texture/StageA/pangzishouwei");
        yield return new WaitForSeconds(0.5f);
        enemy1.DOLocalMoveX(-0.3f, 0.2f).SetEase(Ease.Linear);
        enemy2.DOLocalMoveX(1.7f, 0.2f).SetEase(Ease.Linear);

        yield return new WaitForSeconds(0.2f);
        // The two guard sprites are replaced by the single DaJia fight object for the brawl.
        enemy1.gameObject.SetActive(false);
        enemy2.gameObject.SetActive(false);
        dajia.gameObject.SetActive(true);

        for (int i = 0; i < 3; i++)
        {
            //播放打架的音效
            SoundManager.instance.PlaySound("sfx/Sound/L000006/打架声");

            //震动
            CameraShake();

            //碰触出现的特效
            GameObject hitBAm = GameManager.instance.Instantiate(Resources.Load<GameObject>("Level/Common/Effect/HitBAM"), null);
            // Hit effects go under StageA's Effect child, which the curStageName setter clears
            // when switching to StageB.
            hitBAm.transform.SetParent(m_StageA.gameObject.transform.FindChild("Effect").transform);
            hitBAm.transform.localPosition = new Vector3(0.9f, 0, -5f);

            //各自说话
            if (i == 0)
            {
                ToolTip.Instance.ShowToolTip("T006001", UITPTYPE.TALK, enemy1.gameObject, "你这个数码暴龙肥怪蛇", 0, 0.6f);
                ToolTip.Instance.ShowToolTip("T006002", UITPTYPE.TALK, enemy2.gameObject, "终极蛇怪铁蛋火车侠", 0, 0.6f);
            }
            if (i == 1)
            {
                ToolTip.Instance.ShowToolTip("T006003", UITPTYPE.TALK, enemy1.gameObject, "威猛先生无敌风火轮", 0, 0.6f);
                ToolTip.Instance.ShowToolTip("T006004", UITPTYPE.TALK, enemy2.gameObject, "打的你这个臭嗨香蕉船皮皮怪立马稀巴烂成一片太平洋", 0, 0.6f);
            }
            if (i == 2)
            {
                // On the last round the fight cloud flies off for 1 s and no wait follows. Its
                // spin loops forever (-1), so OnComplete of the move kills all tweens on dajia to
                // stop it.
                dajia.DOLocalMove(new Vector3(-8.22f, 9f, -3f), 1f).SetEase(Ease.Linear).OnComplete(() =>
                {
                    dajia.DOKill();
                });

                dajia.DOLocalRotate(new Vector3(0, 0, 360), 0.3f, RotateMode.LocalAxisAdd).SetEase(Ease.Linear).SetLoops(-1);

                // This knife carries the item that StageB later accepts on the guard's rope.
                m_StageA.Knife.SetActive(true);
            }
            else
                yield return new WaitForSeconds(0.4f);
        }
        qianBao.SetActive(false);        //金币被使用消失。
        // Returning to normal lets StageA input and the chatter timer resume.
        levelState = LevelState.normal;
    }
    #endregion

    #region 使用石头的判定
    /// <summary>
    /// 用石头砸第一个敌人
    /// </summary>
    public void ThrowStoneToEnemy( )
    {
        levelState = LevelState.progress;
        StartCoroutine(DoThrowStone());
    }

    /// <summary>
    /// A stone on the first guard always ends in failure. It flies from (-7.33, -0.04) to the guard
    /// at (-2.88, -1.27) in 0.5 s and is destroyed on arrival. The hit effect appears at that same
    /// point before EnemyAttackPlayer runs.
    /// </summary>
    IEnumerator DoThrowStone( )
    {
        //创建石头
        GameObject stone = GameManager.instance.Instantiate(Resources.Load<GameObject>(resPath + "Stone"), null);
        stone.transform.SetParent(m_StageA.gameObject.transform);
        stone.transform.localPosition = new Vector3(-7.33f, -0.04f, -4f);
        stone.transform.DOLocalMove(new Vector3(-2.88f, -1.27f, -4f), 0.5f).SetEase(Ease.Linear);
        yield return new WaitForSeconds(0.5f);
        GameObject.Destroy(stone);
        //播放打架的音效
        SoundManager.instance.PlaySound("sfx/Sound/L000006/打架声");

        //震动
        CameraShake();

        //碰触出现的特效
        GameObject hitBAm = GameManager.instance.Instantiate(Resources.Load<GameObject>("Level/Common/Effect/HitBAM"), null);
        hitBAm.transform.SetParent(m_StageA.gameObject.transform);
        hitBAm.transform.localPosition = new Vector3(-2.88f, -1.27f, -5f);
        EnemyAttackPlayer("哎哟，哎哟哟，你，你拿石头扔我什么地方？走，我们去找官老爷评评理。");
    }

    /// <summary>
    /// 用石头砸第二个敌人
    /// </summary>
    public void ThrowStoneToEnemy2( )
    {
        levelState = LevelState.progress;
        StartCoroutine(DoThrowStone2());
    }

    /// <summary>
    /// Works like DoThrowStone, but the target point is the second guard at (4.78, -2.15), and the
    /// failure is played by Enemy2AttackPlayer.
    /// </summary>
    IEnumerator DoThrowStone2()
    {
        //创建石头
        GameObject stone = GameManager.instance.Instantiate(Resources.Load<GameObject>(resPath + "Stone"), null);
        stone.transform.SetParent(m_StageA.gameObject.transform);
        stone.transform.localPosition = new Vector3(-7.33f, -0.04f, -4f);
        stone.transform.DOLocalMove(new Vector3(4.78f, -2.15f, -4f), 0.5f).SetEase(Ease.Linear);
        yield return new WaitForSeconds(0.5f);
        GameObject.Destroy(stone);
        //播放打架的音效
        SoundManager.instance.PlaySound("sfx/Sound/L000006/打架声");

        //震动
        CameraShake();

        //碰触出现的特效
        GameObject hitBAm = GameManager.instance.Instantiate(Resources.Load<GameObject>("Level/Common/Effect/HitBAM"), null);
        hitBAm.transform.SetParent(m_StageA.gameObject.transform);
        hitBAm.transform.localPosition = new Vector3(4.78f, -2.15f, -5f);
        Enemy2AttackPlayer("别以为我书读的少，就不知道你是贼。");
    }
    #endregion

    #region 敌人攻击并导致游戏失败

    /// <summary>
    /// 敌人打到玩家，游戏失败
    /// </summary>
    /// <param name="content">显示的信息</param>
    public void EnemyAttackPlayer(string content)
    {
        // Progress is set at once, so StageA stops updating while the attack plays.
        levelState = LevelState.progress;
        StartCoroutine(DoEnemyAttackPlayer(content));
    }
    public void Enemy2AttackPlayer(string content)
    {
        levelState = LevelState.progress;
        StartCoroutine(DoEnemy2AttackPlayer(content));
    }

    /// <summary>
    /// Guard one turns and waits 0.2 s, then charges to x = -6.64 in 0.4 s, switches to the
    /// striking sprite and hits. The failure window opens 0.5 s later with the given text.
    /// </summary>
    IEnumerator DoEnemyAttackPlayer(string content)
    {
        Transform enemy1 = m_StageA.Enemy1.transform;

        enemy1.GetComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>(this.resPath + "Texture/StageA/shouweikandao");
        yield return new WaitForSeconds(0.2f);
        enemy1.transform.DOLocalMoveX(-6.64f, 0.4f).SetEase(Ease.Linear);
        yield return new WaitForSeconds(0.4f);
        enemy1.GetComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>(this.resPath + "Texture/StageA/shouweidaren");

        //播放打架的音效
        SoundManager.instance.PlaySound("sfx/Sound/L000006/打架声");

        //震动
        CameraShake();

        //碰触出现的特效
        GameObject hitBAm = GameManager.instance.Instantiate(Resources.Load<GameObject>("Level/Common/Effect/HitBAM"), null);
        hitBAm.transform.SetParent(m_StageA.gameObject.transform);
        hitBAm.transform.localPosition = new Vector3(-7.46f, 1.15f, -5f);

        LevelFinish(false, content, 0.5f);
    }

    /// <summary>
    /// Works like DoEnemyAttackPlayer for the second guard, but its sprite is set once and is not
    /// swapped on impact.
    /// </summary>
    IEnumerator DoEnemy2AttackPlayer(string content)
    {
        Transform enemy2 = m_StageA.Enemy2.transform;

        enemy2.GetComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>(this.resPath + "Texture/StageA/pangzishouwei");
        yield return new WaitForSeconds(0.2f);
        enemy2.transform.DOLocalMoveX(-6.64f, 0.4f).SetEase(Ease.Linear);
        yield return new WaitForSeconds(0.4f);

        //播放打架的音效
        SoundManager.instance.PlaySound("sfx/Sound/L000006/打架声");

        //震动
        CameraShake();

        //碰触出现的特效
        GameObject hitBAm = GameManager.instance.Instantiate(Resources.Load<GameObject>("Level/Common/Effect/HitBAM"), null);
        hitBAm.transform.SetParent(m_StageA.gameObject.transform);
        hitBAm.transform.localPosition = new Vector3(-7.46f, 1.15f, -5f);

        LevelFinish(false, content, 0.5f);
    }
    #endregion

    #region 过关判定

    /// <summary>
    /// 游戏过关或失败后及时反馈给显示层
    /// </summary>
    /// <param name="value">是否闯关成功</param>
    /// <param name="dialog">过关时的评语</param>
    /// <param name="delay">延迟等待的时间</param>
    public override void LevelFinish(bool value, string dialog = "", float delay = 1.5f)
    {
        // The base is told the result first; OnLevelFinish opens the window after delay seconds,
        // for example 0.5 s after a guard's hit.
        base.LevelFinish(value, dialog, delay);
        StartCoroutine(OnLevelFinish(value, dialog, delay));
    }
    IEnumerator OnLevelFinish(bool value, string dialog = "", float delay = 1.5f)
    {
        yield return new WaitForSeconds(delay);
        ShowResultWindow(value, dialog);
    }

    /// <summary>
    /// Uses the same window timing as LevelFinish, but passes only the result to the base method.
    /// StageB uses it for the instant (delay 0) surrender ending.
    /// </summary>
    public void LevelFinishPublic (bool value, string dialog = "", float delay = 1.5f)
    {
        base.LevelFinish(value);
        StartCoroutine(OnLevelFinish(value, dialog, delay));
    }
    #endregion

    #region 第二场景逻辑
    public void PlayerRunInHouse()
    {
        StartCoroutine(DoPlayerRunInHouse());
    }

    /// <summary>
    /// Runs after the bone is dropped in StageB. Everything after the one-frame yield happens once
    /// the drop handler has returned.
    /// </summary>
    IEnumerator DoPlayerRunInHouse()
    {
        levelState = LevelState.progress;
        yield return null;
        // The thrown bone is shown only once its drop was registered; the dog and the guard then
        // run to its x position.
        if (m_StageB.isBoneUse)
            m_StageB.Bone.SetActive(true);

        Transform player = m_StageB.Player.transform;
        Transform dog = m_StageB.Dog.transform;
        Transform shouWei = m_StageB.ShouWei.transform;

        SoundManager.instance.PlaySound("sfx/Sound/L000006/狗叫");

        // With the rope cut, the dog and the guard both chase the bone over 2 s, the guard
        // stopping 0.1 short of it. Meanwhile the player climbs to y = 0.56 in 1.5 s and then runs
        // off to x = -11. This is the winning path.
        if (m_StageB.isKnifeUse)
        {
            dog.GetComponent<Animator>().Play("DogRun");
            dog.DOLocalMoveX(m_StageB.Bone.transform.localPosition.x, 2f).SetEase(Ease.Linear);
            shouWei.GetChild(0).GetComponent<Animator>().Play("ShouWeiRun");
            shouWei.DOLocalMoveX(m_StageB.Bone.transform.localPosition.x - 0.1f, 2f).SetEase(Ease.Linear);
            player.DOLocalMoveY(0.56f, 1.5f).SetEase(Ease.Linear);
            yield return new WaitForSeconds(1.5f);
            player.DOLocalMoveX(-11f, 1f).SetEase(Ease.Linear);
            LevelFinish(true, "哈哈，小爷我略施小计，就把这些人耍的团团转，连我都佩服我自己！", 1f);
        }
        else
        {
            // Without the knife the guard is still tied to the dog. The joint animation plays, the
            // separate dog is hidden and the guard catches the player, which is a failure.
            shouWei.GetChild(0).GetComponent<Animator>().Play("ShouWeiRunDog");
            dog.gameObject.SetActive(false);
            player.DOLocalMoveY(0.56f, 1.5f).SetEase(Ease.Linear);
            shouWei.DOLocalMoveX(-1.72f, 1.5f).SetEase(Ease.Linear);
            LevelFinish(false, "旺财，你别咬我啊，我不是骨头，不好吃啊，骨头在那，在那，哎哟，你怎么这么笨啊", 1.5f);
        }
    }

    public void PlayerClickGround()
    {
        StartCoroutine(DoPlayerClickGround());
    }

    /// <summary>
    /// Handles a click on the ground area instead of a bone throw. It sets no levelState, and when
    /// the knife and the bone were both used it does nothing after the bark.
    /// </summary>
    IEnumerator DoPlayerClickGround()
    {
        yield return null;

        Transform player = m_StageB.Player.transform;
        Transform dog = m_StageB.Dog.transform;
        Transform shouWei = m_StageB.ShouWei.transform;

        SoundManager.instance.PlaySound("sfx/Sound/L000006/狗叫");

        if (m_StageB.isKnifeUse)
        {
            // With the rope cut but no bone to distract them, the dog and the guard run at the
            // player, and the failure shows after 1.5 s.
            if (!m_StageB.isBoneUse)
            {
                dog.GetComponent<Animator>().Play("DogRun");
                dog.DOLocalMoveX(-0.2f, 1f).SetEase(Ease.Linear);
                shouWei.GetChild(0).GetComponent<Animator>().Play("ShouWeiRun");
                shouWei.DOLocalMoveX(-0.3f, 1f).SetEase(Ease.Linear);
                player.DOLocalMoveY(0.3f, 1f).SetEase(Ease.Linear);
                LevelFinish(false, "哎哟 旺财，我不是骨头啊，不好吃啊，你别咬我啊！", 1.5f);
            }
        }
        else
        {
            // With the rope not cut, this is the same tied-together catch as in
            // DoPlayerRunInHouse, but with shorter 1 s moves.
            shouWei.GetChild(0).GetComponent<Animator>().Play("ShouWeiRunDog");
            dog.gameObject.SetActive(false);
            player.DOLocalMoveY(0.3f, 1f).SetEase(Ease.Linear);
            shouWei.DOLocalMoveX(-2.4f, 1f).SetEase(Ease.Linear);
            LevelFinish(false, "智商堪忧 没看见守卫带着狗吗，还硬闯，没当过贼吧！", 1.5f);
        }
    }
    #endregion
}
