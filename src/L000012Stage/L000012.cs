/*
 * Runs a timed post-jumping level. A coroutine makes the master hop across posts on a fixed
 * schedule while the player clicks posts to hop after him, and the outcome depends on what the
 * player did before each scheduled check. L000012 holds the shared state: the jumpSign bits set by
 * the master's jumps, the follow and frog flags, and the jump coordinates. It also routes clicks
 * and drag ends to the current stage object. StageA builds the scene objects, reads those flags to
 * decide which clicks act, and calls back into L000012 to move the player, drop him into the water
 * or start the frog sequence. The stage is built in Start before DoShiFuStart runs, because every
 * routine reaches its objects through m_StageA.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;
using L000012Stage;

public class L000012 : BaseLogic
{
    /// <summary>
    /// Bit flags set by the master's routine: 1 at his first jump, 2 at the second and 4 at the
    /// third. StageA tests them with &amp; before letting each matching click act.
    /// </summary>
    public int jumpSign;
    /// <summary>
    /// Index into jumpPosArr of the player's latest jump; StageA passes 0, 1 or 2.
    /// </summary>
    public int playerJumpStep;
    /// <summary>
    /// Set when the player makes step 2 after the master's third jump. On landing it sends the
    /// player into the water, and it stops the master's routine from declaring the too-slow loss.
    /// </summary>
    bool isFollow;
    /// <summary>
    /// Set at the end of the frog sequence. If it is true at the check after the master's second
    /// jump, the master falls in and the level is won.
    /// </summary>
    bool isQingWaJumpToTarget;

    string m_curStageName = "StageA";

    // 阶段声明
    StageA m_StageA;


    // 每次跳的位置
    Vector2[][] jumpPosArr;

    #region life Cycle
	// Use this for initialization
	void Start ()
	{
        base.Init();

        // 加载阶段
        m_StageA = new StageA(this.gameObject);

        // Each row is one jump in local coordinates: the path curves through the first point and
        // lands on the second. Rows 1 to 3 are the master's three jumps and rows 0 to 2 the
        // player's, so the player lands one row behind. For example, the master's first jump
        // passes (1.31, 2.26) and lands at (-0.85, -0.38), while the player's first lands at
        // (3.89, 0.26).
        jumpPosArr = new Vector2[][]
        {
            new Vector2[]{new Vector2(5.71f, 0.39f), new Vector2(3.89f,0.26f)},
            new Vector2[]{new Vector2(1.31f, 2.26f), new Vector2(-0.85f,-0.38f)},
            new Vector2[]{new Vector2(-3.11f, 1.01f), new Vector2(-5.27f,-0.76f)},
            new Vector2[]{new Vector2(-7.56f, 0.60f), new Vector2(-8.33f,-0.78f)}
        };

        SoundManager.instance.PlaySound("sfx/Sound/L000012/虫鸣1");

        // Started right after setup, so the master's timeline counts from level start.
        ShiFuStart();
	}

	#endregion

    #region OnPointer
    protected override void OnPointerClick(GameObject target)
    {
        base.OnPointerClick(target);
        // Base handling runs first, then the click goes to whatever stage curStage resolves to.
        curStage.OnPointerClick(target);
    }

    public override bool OnItemDragEnded(List<GameObject> colliderList, GameObject dragTarget)
    {
        // The stage decides whether the drop is accepted, and its bool is returned unchanged.
        return curStage.OnItemDragEnded(colliderList, dragTarget);
    }

    #endregion

    #region Business

    void Update()
    {
    }

    #endregion

    #region 属性

    /// <summary>
    /// Maps m_curStageName to a stage object. Only "StageA" resolves; any other name gives null.
    /// </summary>
    IStage curStage
    {
        get
        {
            switch (m_curStageName)
            {
                case "StageA": return m_StageA;
                default: return null;
            }
        }
    }

    public string curStageName
    {
        get { return m_curStageName; }
        // Stores the name, then shows the StageA object only when the name is "StageA" and hides
        // it for any other value.
        set
        {
            m_curStageName = value;
            switch (value)
            {
                case "StageA":
                    m_StageA.gameObject.SetActive(true);
                    break;
                default:
                    m_StageA.gameObject.SetActive(false);
                    break;
            }
        }
    }

    #endregion


	public override void LevelFinish (bool value, string dialog = "", float delay = 1.5f)
	{
        base.LevelFinish(value, dialog,delay);
        // The base call runs at once, while the result window waits delay seconds in a coroutine,
        // for example 0.5 s after the master falls.
        StartCoroutine(OnLevelFinish(value, dialog, delay));
    }
    IEnumerator OnLevelFinish(bool value, string dialog = "", float delay = 1.5f)
    {
        yield return new WaitForSeconds(delay);

        ShowResultWindow(value, dialog);
    }


    public void ShiFuStart()
    {
        StartCoroutine(DoShiFuStart());
    }

    /// <summary>
    /// The master's timeline: tips at 1 s and 4 s, first jump at 6 s (bit 1), second at 9 s (bit
    /// 2), then at 12 s a branch on the frog flag. Each jump tweens his local position along a
    /// jumpPosArr row while keeping his z, and the landing sound is delayed by the tween's length.
    /// </summary>
    IEnumerator DoShiFuStart()
    {
        yield return new WaitForSeconds(1);

        Transform shiFu = m_StageA.ShiFu.transform;

        // The speech tip is placed 0.7 right of and 2.8 above the master's world position.
        ToolTip.Instance.ShowToolTip("T012001", UITPTYPE.TALK, "天天跟我做，每天5分钟！练习轻功从跳桩开始。", new Vector3(shiFu.position.x + 0.7f, shiFu.position.y + 2.8f, shiFu.position.z));

        yield return new WaitForSeconds(3);
        ToolTip.Instance.ShowToolTip("T012002", UITPTYPE.TALK, "注意要跟上我！", new Vector3(shiFu.position.x + 0.7f, shiFu.position.y + 2.8f, shiFu.position.z));

        yield return new WaitForSeconds(2);

        SoundManager.instance.PlaySound("sfx/Sound/L000012/跳跃");
        Vector3[] path = new Vector3[2];
        path[0] = new Vector3(jumpPosArr[1][0].x, jumpPosArr[1][0].y, shiFu.localPosition.z);
        path[1] = new Vector3(jumpPosArr[1][1].x, jumpPosArr[1][1].y, shiFu.localPosition.z);
        shiFu.DOLocalPath(path, 1.5f, PathType.CatmullRom, PathMode.Ignore).SetEase(Ease.OutCubic);

        SoundManager.instance.PlayDelayedSound("sfx/Sound/L000012/落地音效", false, 1.5f);
        // The bit is set when the jump starts, not when it lands, so the player's matching post
        // can be clicked at once.
        jumpSign |= 1;

        yield return new WaitForSeconds(3);

        SoundManager.instance.PlaySound("sfx/Sound/L000012/跳跃");
        path = new Vector3[2];
        path[0] = new Vector3(jumpPosArr[2][0].x, jumpPosArr[2][0].y, shiFu.localPosition.z);
        path[1] = new Vector3(jumpPosArr[2][1].x, jumpPosArr[2][1].y, shiFu.localPosition.z);
        shiFu.DOLocalPath(path, 1.5f, PathType.CatmullRom, PathMode.Ignore).SetEase(Ease.OutCubic);

        SoundManager.instance.PlayDelayedSound("sfx/Sound/L000012/落地音效", false, 1.5f);
        jumpSign |= 2;

        yield return new WaitForSeconds(3);

        // Ends the routine if an earlier action, such as a fall after a lily-pad click, has
        // already decided the level.
        if (levelState == LevelState.win || levelState == LevelState.lose)
            yield break;

        // The frog sequence needs 2.6 s to set this flag, so the drop onto HeYeArea has to end by
        // about 9.4 s for this branch to run.
        if (isQingWaJumpToTarget)
        {
            levelState = LevelState.progress;

            Transform shiDi = m_StageA.ShiDi.transform;
            shiDi.DOLocalMoveX(-3.99f, 0.5f).SetEase(Ease.OutCubic).OnComplete(() =>
            { 
                ToolTip.Instance.ShowToolTip("T012003", UITPTYPE.TALK, m_StageA.ShiDi, "抓青蛙，抓青蛙！！！");
            });

            yield return new WaitForSeconds(0.3f);

            // Checked again because during the 0.3 s wait another routine may end the level first.
            if (levelState == LevelState.win || levelState == LevelState.lose)
                yield break;

            SoundManager.instance.PlaySound("sfx/Sound/L000012/落水");
            shiFu.DOLocalMoveY(-4.37f, 0.3f).SetEase(Ease.OutCubic);
            // The level is won as the master sinks to y -4.37, and the result window follows 0.5 s
            // later.
            LevelFinish(true, "师傅也失败了，那我失败也正常，不用被责罚了，哈哈哈！", 0.5f);
        }
        else
        {
            SoundManager.instance.PlaySound("sfx/Sound/L000012/跳跃");
            path = new Vector3[2];
            path[0] = new Vector3(jumpPosArr[3][0].x, jumpPosArr[3][0].y, shiFu.localPosition.z);
            path[1] = new Vector3(jumpPosArr[3][1].x, jumpPosArr[3][1].y, shiFu.localPosition.z);
            // This jump lasts 1 s, so the landing sound below comes after 1 s, as it lands.
            shiFu.DOLocalPath(path, 1f, PathType.CatmullRom, PathMode.Ignore).SetEase(Ease.OutCubic);

            SoundManager.instance.PlayDelayedSound("sfx/Sound/L000012/落地音效", false, 1f);
            jumpSign |= 4;

            yield return new WaitForSeconds(3);

            // A followed third jump sets isFollow, which skips this too-slow loss; that path ends
            // in DoPlayerToWater instead.
            if (levelState == LevelState.win || levelState == LevelState.lose || isFollow || levelState==LevelState.lose)
                yield break;

            LevelFinish(false, "亲，这速度都跟不上…………", 0);
        }
    }

    #region 点击跳跃
    /// <summary>
    /// Moves the player along jumpPosArr[step], one row behind the master's matching jump.
    /// levelState stays progress during the 1 s tween and goes back to normal when the player
    /// lands.
    /// </summary>
    public void PlayerJump(int step)
    {
        playerJumpStep = step;
        // Set before the tween starts, so the landing callback already sees it.
        if ((jumpSign & 4) > 0 && playerJumpStep == 2)//第三跳
        {
            isFollow = true;
        }
        levelState = LevelState.progress;
        SoundManager.instance.PlaySound("sfx/Sound/L000012/跳跃");
        Transform player = m_StageA.Player.transform;
        Vector3[] path = new Vector3[2];
        path[0] = new Vector3(jumpPosArr[step][0].x, jumpPosArr[step][0].y, player.localPosition.z);
        path[1] = new Vector3(jumpPosArr[step][1].x, jumpPosArr[step][1].y, player.localPosition.z);

        player.DOLocalPath(path, 1f, PathType.CatmullRom, PathMode.Ignore).SetEase(Ease.OutCubic).OnComplete(()=>
        {
            SoundManager.instance.PlaySound("sfx/Sound/L000012/落地音效");

            levelState = LevelState.normal;

            // Only the followed third jump goes on to the water fall, and only after landing.
            if (isFollow)
            {
                StartCoroutine(DoPlayerToWater());
            }
        });
    }

    /// <summary>
    /// Loses the level after a followed third jump. ShiDi slides to x 2.65, and 0.3 s later the
    /// player's sprite becomes the StageA texture zhujiaodiaoshuili, he sinks to y -3.37, and the
    /// result window shows after 1 s.
    /// </summary>
    IEnumerator DoPlayerToWater()
    {
        levelState = LevelState.progress;

        Transform shiDi = m_StageA.ShiDi.transform;
        shiDi.DOLocalMoveX(2.65f, 1f).SetEase(Ease.OutCubic).OnComplete(() =>
        {
            ToolTip.Instance.ShowToolTip("T012004", UITPTYPE.TALK, m_StageA.ShiDi, "抓青蛙，抓青蛙！！！");
        });

        yield return new WaitForSeconds(0.3f);


        SoundManager.instance.PlaySound("sfx/Sound/L000012/落水");

        Transform player = m_StageA.Player.transform;
        player.GetComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>(resPath + "Texture/StageA/zhujiaodiaoshuili");
        player.DOLocalMoveY(-3.37f, 0.3f).SetEase(Ease.OutCubic);
        LevelFinish(false, "唉，师弟，虽然你非常喜欢青蛙，但是也要分分场合呀，难道师兄我还不如一只小蛤蛤吗？", 1);
    }
    #endregion

    #region 荷叶上的青蛙
    /// <summary>
    /// Called for clicks on the frog or a lily-pad area. Both end in a fall, and the flag only
    /// chooses which loss message is shown.
    /// </summary>
    public void OnClickHeYe(bool isQingWaStay)
    {
        // Set before the coroutine starts, so the fall is already marked in progress on this
        // frame.
        levelState = LevelState.progress;
        StartCoroutine(DoPlayerToWaterBecauseHeYe(isQingWaStay));
    }

    IEnumerator DoPlayerToWaterBecauseHeYe(bool isQingWaStay)
    {
        SoundManager.instance.PlaySound("sfx/Sound/L000012/落水");

        Transform player = m_StageA.Player.transform;
        player.GetComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>(resPath + "Texture/StageA/zhujiaodiaoshuili");
        player.DOLocalMoveY(-3.37f, 0.3f).SetEase(Ease.OutCubic);

        yield return new WaitForSeconds(0.3f);
        if (isQingWaStay)
        {
            LevelFinish(false, "小师弟再上，这青蛙 吃不得吃不得，如果小师弟在场，肯定会让师傅罚我的。", 0);
        }
        else
        {
            LevelFinish(false, "唉，运气真不好啊，脚滑了一下，结果衣服都湿透了，这次真是变成了落汤忌了。", 0);
        }
    }
    #endregion

    #region 青蛙跳到荷叶上
    public void QingWaJump()
    {
        StartCoroutine(DoQingWaJump());
    }

    /// <summary>
    /// The frog sequence takes 2.6 s. The frog hops to (1.65, -1.28), and 0.6 s in HeYeQingTing
    /// glides to (-3.28, -2.29). The frog then hops onto that same point, HeYeQingTing is hidden
    /// and the flag is set. The frog uses qingwatiao while moving and qingwa at rest.
    /// </summary>
    IEnumerator DoQingWaJump()
    {
        Transform qingTing = m_StageA.HeYeQingTing.transform;
        Transform qingWa = m_StageA.QingWa.transform;

        SoundManager.instance.PlaySound("sfx/Sound/L000012/蛤蟆叫");
        qingWa.GetComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>(resPath + "Texture/StageA/qingwatiao");
        qingWa.DOLocalMove(new Vector3(1.65f, -1.28f, qingWa.localPosition.z), 1);
        yield return new WaitForSeconds(0.6f);
        qingTing.DOLocalMove(new Vector3(-3.28f,-2.29f, qingTing.localPosition.z), 1);
        yield return new WaitForSeconds(0.4f);
        qingWa.GetComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>(resPath + "Texture/StageA/qingwa");

        yield return new WaitForSeconds(0.6f);
        SoundManager.instance.PlaySound("sfx/Sound/L000012/蛤蟆叫");
        qingWa.GetComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>(resPath + "Texture/StageA/qingwatiao");
        qingWa.DOLocalMove(new Vector3(-3.28f, -2.29f, qingWa.localPosition.z), 1);
        yield return new WaitForSeconds(1);

        qingTing.gameObject.SetActive(false);


        SoundManager.instance.PlaySound("sfx/Sound/L000012/蛤蟆叫");
        qingWa.GetComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>(resPath + "Texture/StageA/qingwa");

        // Set last, so the master's check only sees it once the whole sequence has played.
        isQingWaJumpToTarget = true;
        
    }
    #endregion
}

namespace L000012Stage
{
    /// <summary>
    /// Holds the scene objects of the level's stage and turns clicks and drags into calls on
    /// L000012, gated by its jumpSign bits.
    /// </summary>
    public class StageA:IStage
    {
        public L000012 levelLogic;
        public GameObject gameObject;
        public string name;

        public GameObject Bg;
        public GameObject Player;//住角
        public GameObject ShiFu;//师傅
        public GameObject ShiDi;//师弟
        public GameObject QingTing;//蜻蜓
        public GameObject QingWa;

        public GameObject MuZhuang1;
        public GameObject MuZhuang2;
        public GameObject MuZhuang3;
        public GameObject MuZhuang4;

        public GameObject HeYeArea;
        public GameObject HeYeQingTing;
        public GameObject HeYeArea2;
        public GameObject HeYeArea3;

        public StageA(GameObject blackBoard)
        {
            name = "StageA";
            // The stage root is the child named StageA under the object passed in, and that same
            // object must carry the L000012 component.
            gameObject = blackBoard.transform.FindChild(name).gameObject;
            levelLogic = blackBoard.GetComponent<L000012>();


            Bg = levelLogic.CreateTriggerObject(name + "/Bg", false);
            // Background sprites are looked up by the level data id and tiled under Bg.
            Sprite[] bgSprites = Resources.LoadAll<Sprite>("Level/Common/Texture/Bg_" + levelLogic.levelData.id);
            levelLogic.DrawTiledTexture(bgSprites, Bg.transform);


            ShiFu = levelLogic.CreateTriggerObject(name + "/ShiFu");
            Player = levelLogic.CreateTriggerObject(name + "/Player");
            ShiDi = levelLogic.CreateTriggerObject(name + "/ShiDi");
            MuZhuang1 = levelLogic.CreateTriggerObject(name + "/MuZhuang1");
            MuZhuang2 = levelLogic.CreateTriggerObject(name + "/MuZhuang2");
            MuZhuang3 = levelLogic.CreateTriggerObject(name + "/MuZhuang3");
            MuZhuang4 = levelLogic.CreateTriggerObject(name + "/MuZhuang4");

            QingWa = levelLogic.CreateTriggerObject(name + "/QingWa");
            // QingTing is built with an ItemVO from the level's B012001 entry. OnItemDragEnded
            // accepts a drop only when the dragged item has that id.
            QingTing = levelLogic.CreateTriggerObject(name + "/QingTing", true, new ItemVO(levelLogic.levelData.allItemDic["B012001"],1));

            HeYeArea = levelLogic.CreateTriggerObject(name + "/HeYeArea");
            HeYeQingTing = levelLogic.CreateTriggerObject(name + "/HeYeQingTing", false);
            HeYeArea2 = levelLogic.CreateTriggerObject(name + "/HeYeArea2");
            HeYeArea3 = levelLogic.CreateTriggerObject(name + "/HeYeArea3");
            // HeYeQingTing stays hidden until a drop onto HeYeArea is accepted.
            HeYeQingTing.SetActive(false);
        }

        public void OnPointerClick(GameObject target)
        {
            // Each post needs the bit of the master's matching jump: MuZhuang2 needs bit 1 for
            // step 0, MuZhuang3 bit 2 for step 1, and MuZhuang4 bit 4 for step 2. The post's
            // trigger is removed before the jump starts. Clicks made before the bit is set do
            // nothing.
            if (target == MuZhuang2)
            {
                if ((levelLogic.jumpSign & 1) > 0)
                {
                    levelLogic.RemoveTrigger(MuZhuang2);
                    levelLogic.PlayerJump(0);
                }
                else
                {

                }
            }
            else if (target == QingWa || target == HeYeArea3)
            {
                // Frog and HeYeArea3 clicks act from the master's first jump onward and do nothing
                // before it.
                if ((levelLogic.jumpSign & 1) > 0)
                {
                    if (target == QingWa)
                    {
                        levelLogic.OnClickHeYe(true);
                    }
                    else
                    {
                        levelLogic.OnClickHeYe(false);
                    }
                }
            }
            else if (target == QingWa || target == HeYeArea)
            {
                // HeYeArea clicks act only once bit 2 is set.
                if ((levelLogic.jumpSign & 2) > 0)
                {
                    if (target == QingWa)
                    {
                        levelLogic.OnClickHeYe(true);
                    }
                    else
                    {
                        levelLogic.OnClickHeYe(false);
                    }
                }
            }
            else if (target == QingWa || target == HeYeArea2)
            {
                // HeYeArea2 clicks act only once bit 4 is set.
                if ((levelLogic.jumpSign & 4) > 0)
                {
                    if (target == QingWa)
                    {
                        levelLogic.OnClickHeYe(true);
                    }
                    else
                    {
                        levelLogic.OnClickHeYe(false);
                    }
                }
            }
            else if (target == MuZhuang3)
            {
                if ((levelLogic.jumpSign & 2) > 0)
                {
                    levelLogic.RemoveTrigger(MuZhuang3);
                    levelLogic.PlayerJump(1);
                }
                else
                {

                }
            }
            else if (target == MuZhuang4)
            {
                if ((levelLogic.jumpSign & 4) > 0)
                {
                    levelLogic.RemoveTrigger(MuZhuang4);
                    levelLogic.PlayerJump(2);
                }
                else
                {
                    
                }
            }
            else
            {

            }
        }

        /// <summary>
        /// A drop is accepted only when HeYeArea is among the colliders and the dragged object's
        /// UIDragItem holds item B012001. HeYeQingTing is shown before QingWaJump starts, because
        /// that sequence moves it.
        /// </summary>
        public bool OnItemDragEnded(List<GameObject> colliderList, GameObject dragTarget)
        {
            bool result = false;

            if (colliderList.Contains(HeYeArea))
            {
                if (dragTarget.GetComponent<UIDragItem>().itemVO.itemId == "B012001")
                {
                    result = true;
                    HeYeQingTing.SetActive(true);
                    levelLogic.QingWaJump();
                }
            }

            return result;
        }
    }
}
