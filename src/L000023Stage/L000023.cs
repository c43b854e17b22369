/*
 * Runs a two-stage level. Start builds the StageA and StageB wrappers from child objects, loops a
 * sound, and walks the StageA player left. If the player is not moved on in time, the walk ends in
 * a fall and a failed level. Clicking the arrow swaps to StageB through curStageName, destroys the
 * StageA player and spawns a falling L000023Player, whose trigger hits go to IsTouch and whose
 * landing goes to JumpFinish. In StageB, ShuZhi objects are clicked to collect them and dragged
 * onto QuYu children to place them. Update then decides the outcome from the shared counters and
 * flags.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using LevelLogic;

// 张无忌
public class L000023 : BaseLogic
{

    #region 私有字段

    /// <summary>
    /// Both stage wrappers are built once in Start; after that only their GameObjects' active state
    /// is toggled.
    /// </summary>
    private L000023Stage.StageA m_StageA;
    private L000023Stage.StageB m_StageB;

    // 当前舞台名
    private string m_curStageName;
    // 跳崖
    public bool m_GetReadyToJump;
    // 获取树枝数量
    public int GetShuZhiNum = 0;
    // 放入树枝数量
    public int PutShuZhiNum = 0;
    // 触碰树枝
    public int TouchShuZhiNum = 0;
    /// <summary>
    /// Handle of the looping sound started in Start; it is removed when curStageName is set to
    /// anything but "StageA".
    /// </summary>
    private AudioSource FengSheng;

    private GameObject JumpPlayer;
    /// <summary>
    /// Set by IsTouch when the falling player hits shuzhi_2; Update fails the level while it is
    /// true.
    /// </summary>
    private bool m_Stampede = false;
    /// <summary>
    /// Set once by JumpFinish when the jumper reaches its target height, which keeps the landing
    /// sounds from replaying.
    /// </summary>
    private bool isJumpFinish = false;
    // 云位置转换速度
    private float m_YunMoveSpeed = 0.5f;

    #endregion


    #region 系统函数

    /// <summary>
    /// Init runs before the stage constructors, which read levelData and call CreateTriggerObject
    /// on this component. PlayerMoveBack uses m_StageA.Player, so both stages must exist before it
    /// starts. The field is assigned directly rather than through curStageName, so nothing is
    /// toggled or removed here.
    /// </summary>
    void Start()
    {
        Init();
        m_StageA = new L000023Stage.StageA(gameObject);
        m_StageB = new L000023Stage.StageB(gameObject);
        // 初始舞台A
        m_curStageName = "StageA";
        FengSheng = SoundManager.instance.PlaySound("sfx/Sound/L000023/风声", true);
        StartCoroutine(PlayerMoveBack());
    }



    #endregion


    /// <summary>
    /// 当前stage
    /// </summary>
    IStage curStage
    {
        // Any name other than "StageA" selects StageB.
        get
        {
            if (m_curStageName == "StageA")
                return m_StageA;
            else
                return m_StageB;
        }
    }

    /// <summary>
    /// 当前舞台名
    /// </summary>
    public string curStageName
    {
        get { return m_curStageName; }
        set
        {
            // The field is written before toggling, so curStage already points at the new stage
            // during the switch. Going back to StageA does not restart the removed sound.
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
                if (FengSheng != null)
                {
                    SoundManager.instance.RemoveSound(FengSheng);
                }
            }

        }
    }


    /// <summary>
    /// In StageA the two clouds scroll right at m_YunMoveSpeed and wrap at x 20. In StageB the
    /// outcome is checked in priority order: a stampede, then a finished jump, then a stopped jump.
    /// </summary>
    void Update()
    {
        if (levelState == LevelState.levelPlaying && m_curStageName == "StageA")
        {
            // At 0.5 units per second, a cloud wrapped from -20 takes 80 seconds to reach 20
            // again; at 60 fps that is about 0.0083 units per frame.
            m_StageA.AYun_1.transform.Translate(Vector3.right * Time.deltaTime * m_YunMoveSpeed);
            if (m_StageA.AYun_1.transform.localPosition.x >= 20f)
            {
                m_StageA.AYun_1.transform.localPosition = new Vector3(-20f,
                    m_StageA.AYun_1.transform.localPosition.y,
                    m_StageA.AYun_1.transform.localPosition.z);
            }

            m_StageA.AYun_2.transform.Translate(Vector3.right * Time.deltaTime * m_YunMoveSpeed);
            if (m_StageA.AYun_2.transform.localPosition.x >= 20f)
            {
                m_StageA.AYun_2.transform.localPosition = new Vector3(-20f,
                    m_StageA.AYun_2.transform.localPosition.y,
                    m_StageA.AYun_2.transform.localPosition.z);
            }

        }
        if (levelState == LevelState.levelPlaying && m_curStageName == "StageB")
        {
            // Checked first, so hitting shuzhi_2 fails the level even if two touches were also
            // counted.
            if (m_Stampede)
            {
                m_StageB.Bird.transform.DOLocalMove(new Vector3(4.07f, 0.37f, -2f), 0.5f);
                LevelFinish(false, "张无忌乱踩小动物，被鸟妈妈叼走了。");

            }
            else if (isJumpFinish)
            {
                // Landing after 0 or 1 counted touches fails the level.
                if (TouchShuZhiNum < 2)
                {
                    LevelFinish(false, "一代大侠张有忌，因故摔死，默哀3分钟。不过没事，愿你20年后又是一代大侠。");
                }

            }
            else
            {
                // Success needs two counted touches before landing. The second one makes IsTouch
                // return true, which stops the jumper, so isJumpFinish stays false.
                if (TouchShuZhiNum == 2)
                {
                    LevelFinish(true, "我张无忌就是跳崖，也死不了啊，哈哈哈哈哈哈。");
                }
            }

        }


    }

    /// <summary>
    /// 张无极摔倒后，退回
    /// </summary>
    /// <returns></returns>
    IEnumerator PlayerMoveBack()
    {
        // The Move animation plays during a 20-second walk to local x -5.6. When the walk
        // completes, the player follows Path1 for one second and the level fails, unless
        // StartToJump has set m_GetReadyToJump.
        m_StageA.Player.GetComponent<Animator>().SetBool("Move", true);
        m_StageA.Player.transform.DOLocalMoveX(-5.6f, 20f).OnComplete(() =>
        {
            m_StageA.Player.GetComponent<Animator>().SetBool("Move", false);
            if (!m_GetReadyToJump)
            {
                Vector3[] Path1 = { new Vector3(-6.62f, -0.39f, -2f), new Vector3(-7.6f, 0f, -2f), new Vector3(-8.37f, -1.78f, -2f), new Vector3(-8.34f, -6.05f, -2f) };
                m_StageA.Player.transform.DOPath(Path1, 1f).OnComplete(() =>
                      {
                          LevelFinish(false, "张有忌学艺不精，未能掌握轻功的精髓，跳崖时双腿抽经，摔的面目全非。");
                      });
            }
            else
            {
                // Only reached when the jump was already prepared; it stops any remaining tweens
                // on the player.
                m_StageA.Player.transform.DOKill();
            }
        });
        // The bubble appears at 4 s and the clickable arrow at 5 s, leaving about 15 s of the walk
        // to click it.
        yield return new WaitForSeconds(4f);
        m_StageA.QiPao.SetActive(true);
        yield return new WaitForSeconds(1f);
        m_StageA.QiPao.SetActive(false);
        m_StageA.JianTou.SetActive(true);
    }

    /// <summary>
    /// Called by StageA when one of its five characters is clicked.
    /// </summary>
    public void HitPlayer(GameObject badMan)
    {
        StartCoroutine(DoHitPlayer(badMan));
    }


    IEnumerator DoHitPlayer(GameObject badMan)
    {
        // Needs two children: one named badMan.name + "cz", which is shown, and one named exactly
        // badMan.name, which is hidden.
        badMan.transform.FindChild(badMan.name + "cz").gameObject.SetActive(true);
        badMan.transform.FindChild(badMan.name).gameObject.SetActive(false);
        // Kills the walk tween without completing it, so its OnComplete fall path does not run.
        m_StageA.Player.transform.DOKill();
        AudioSource tempMove = SoundManager.instance.PlaySound("sfx/Sound/L000023/人物移动的跑步声", true);
        // The character moves to the player's x and y but keeps its own z; the 0.5 s duration
        // matches the wait below.
        badMan.transform.DOMove(new Vector3(m_StageA.Player.transform.position.x,
             m_StageA.Player.transform.position.y, badMan.transform.position.z), 0.5f);
        yield return new WaitForSeconds(0.5f);
        // 震动一下
        CameraShake();
        // 撞击bam
        GameObject hitBAM = GameManager.instance.Instantiate(Resources.Load<GameObject>("Level/Common/Effect/HitBAM"), null, true);
        // The effect is placed under this object's "Effect" child, at the player's position.
        hitBAM.transform.SetParent(gameObject.transform.FindChild("Effect").transform);
        hitBAM.transform.position = m_StageA.Player.transform.position;
        // 人物移动的跑步声 结束 人体倒地声音开始

        SoundManager.instance.RemoveSound(tempMove);
        SoundManager.instance.PlaySound("sfx/Sound/L000023/人体倒地", false);
        // 撞击路径
        Vector3[] path = new Vector3[2];
        path[0] = new Vector3(-5.65f, 2.26f, -3f);
        path[1] = new Vector3(-12.5f, 3.26f, -3f);
        // Knocks the player along a CatmullRom curve through the two points over 0.8 s.
        m_StageA.Player.transform.DOPath(path, 0.8f, PathType.CatmullRom, PathMode.Ignore, 5);
        // Called right away without waiting for the knock-back; the result window opens after
        // LevelFinish's default 1.5 s delay.
        LevelFinish(false, "看我的无敌推推手，知道你瞅啥的后果了吧，让你瞅我。哎哟力气用大了，官老爷不会抓我吧？");
    }


    ///<summary>
    ///树枝完全加上了，触发闪烁闪烁效果
    ///</summary>
    public void ShowWhereInsertShuZhi()
    {

        // Called after each collection. It acts only when exactly three have been gathered. Each
        // QuYu child then turns active as its tween starts, after a 0.5 s delay, and fades to
        // alpha 0.2 over 2 s.
        if (GetShuZhiNum == 3)
        {
            foreach (Transform item in m_StageB.QuYu.transform)
            {
                item.GetComponent<SpriteRenderer>().DOFade(0.2f, 2f).SetDelay(0.5f).OnStart(() =>
                {
                    item.gameObject.SetActive(true);
                });
            }


        }
    }
    ///<summary>
    ///树枝全部放上了, 隐藏树枝区域
    ///</summary>
    public void HideShuZhiQuYu()
    {
        // Acts only when exactly three have been placed. Each QuYu child fades to alpha 0 over 0.5
        // s and is then deactivated.
        if (PutShuZhiNum == 3)
        {
            foreach (Transform item in m_StageB.QuYu.transform)
            {
                item.GetComponent<SpriteRenderer>().DOFade(0, 0.5f).OnComplete(() =>
                {
                    item.gameObject.SetActive(false);
                });
            }

        }
    }


    public GameObject InsertShuZhi(Vector3 v, GameObject targetShuZhi)
    {
        // Keeps the world x and y from v but fixes z at -5, then returns the same object.
        targetShuZhi.transform.position = new Vector3(v.x, v.y, -5f);

        return targetShuZhi;
    }


    /// <summary>
    /// 开始树枝整理工作，准备开始跳崖
    /// </summary>
    public void StartToJump()
    {
        // The flag is set first, so PlayerMoveBack's completion takes the kill branch. The StageA
        // player is destroyed before the jumper is spawned.
        m_GetReadyToJump = true;
        Destroy(m_StageA.Player);
        StartCoroutine(DoStartToReadyJump());
    }



    /// <summary>
    /// 碰到InsertShuZhi或者Stampede物体
    /// </summary>
    /// <param name="targetGo"></param>
    public bool IsTouch(GameObject targetGo)
    {
        // Returning true stops the jumper. shuzhi_1 and shuzhi_3 share one counter: shuzhi_1 then
        // shuzhi_3 gives 1 (false), then 2 (true). A third counted hit would give 3, which returns
        // false.
        if (targetGo.name == "shuzhi_1")
        {
            SoundManager.instance.PlaySound("sfx/Sound/L000023/树枝折断", false);
            TouchShuZhiNum += 1;
            if (TouchShuZhiNum == 2)
            {
                return true;
            }

        }
        else if (targetGo.name == "shuzhi_2")
        {
            SoundManager.instance.PlaySound("sfx/Sound/L000023/树枝折断2", false);
            // shuzhi_2 stops the fall and flags the stampede, whatever the count.
            m_Stampede = true;
            return true;

        }
        else if (targetGo.name == "shuzhi_3")
        {
            SoundManager.instance.PlaySound("sfx/Sound/L000023/树枝折断", false);
            TouchShuZhiNum += 1;
            if (TouchShuZhiNum == 2)
            {
                return true;
            }

        }

        // Any other tagged collider, and any counted touch that does not make exactly 2, lets the
        // fall continue.
        return false;

    }

    /// <summary>
    /// The jumper invokes this every frame while it sits at or below its target, so the guard plays
    /// the two sounds only once.
    /// </summary>
    public void JumpFinish()
    {
        if (!isJumpFinish)
        {
            SoundManager.instance.PlaySound("sfx/Sound/L000023/直接跳下来", false);
            SoundManager.instance.PlaySound("sfx/Sound/L000023/啊啊啊啊的声音", false);
            isJumpFinish = true;
        }
    }

    IEnumerator DoStartToReadyJump()
    {
        // The jumper is spawned under StageB's transform from a prefab path built with
        // levelData.id, and renamed.
        JumpPlayer = GameManager.instance.Instantiate(Resources.Load<GameObject>("Level/" + levelData.id + "/player_jump"), m_StageB.gameObject.transform, true);
        JumpPlayer.name = "JumpPlayer";

        JumpPlayer.AddComponent<L000023Player>();
        JumpPlayer.GetComponent<L000023Player>().TargetPos = new Vector3(1, -7, -2);
        // Pos moves the object immediately to local (1, 8, -2). The target y of -7 gives a 15-unit
        // fall, about 1.5 s at the jumper's speed of 10.
        JumpPlayer.GetComponent<L000023Player>().Pos = new Vector3(1, 8, -2);
        JumpPlayer.GetComponent<L000023Player>().onJumpManEvent += IsTouch;
        JumpPlayer.GetComponent<L000023Player>().onJumpManFinishEvent += JumpFinish;

        // Gives 10 seconds to collect and place the ShuZhi objects before the fall begins.
        yield return new WaitForSeconds(10f);

        JumpPlayer.GetComponent<L000023Player>().CanJump = true;
    }

    #region override function

    protected override void OnPointerClick(GameObject target)
    {
        base.OnPointerClick(target);
        // The base handler runs first; the click then goes to whichever stage curStageName
        // selects.
        curStage.OnPointerClick(target);

    }

    public override bool OnItemDragEnded(List<GameObject> colliderList, GameObject dragTarget)
    {
        // The drop result is whatever the current stage returns; StageA always returns false.
        return curStage.OnItemDragEnded(colliderList, dragTarget);
    }

    public override void LevelFinish(bool value, string dialog = "", float delay = 1.5f)
    {
        // The base receives only the result. The dialog and delay go to the coroutine, which waits
        // delay seconds before showing the result window.
        base.LevelFinish(value);
        StartCoroutine(OnLevelFinish(value, dialog, delay));
    }

    IEnumerator OnLevelFinish(bool value, string dialog = "", float delay = 1.5f)
    {
        yield return new WaitForSeconds(delay);
        ShowResultWindow(value, dialog);
    }

    #endregion
}

namespace L000023Stage
{
    // Stage A 第一舞台
    public class StageA : IStage
    {
        public L000023 l000023;
        public GameObject gameObject;
        public GameObject Bg;

        // 张无忌小人
        public GameObject Player;
        // 小鬼头
        public GameObject xiaoguitou;
        // 大妈
        public GameObject dama;
        // 独眼老二
        public GameObject duyan;
        // 鸡肉佬
        public GameObject jiroulao;
        // 切自男
        public GameObject qiezinan;
        // 云一号
        public GameObject AYun_1;
        // 云二号
        public GameObject AYun_2;
        // 气泡
        public GameObject QiPao;
        // 箭头
        public GameObject JianTou;

        /// <summary>
        /// Used as the path prefix for every object this stage loads, e.g. "StageA/Bg", and in the
        /// background sprite path "Level/Common/Texture/Bg_" + id + "_StageA".
        /// </summary>
        public string name = "StageA";


        /// <summary>
        /// Requires a child named "StageA" and an L000023 component on blackBoard. All sprites
        /// under the background path are tiled onto Bg.
        /// </summary>
        public StageA(GameObject blackBoard)
        {
            gameObject = blackBoard.transform.FindChild("StageA").gameObject;
            l000023 = blackBoard.GetComponent<L000023>();
            // 加载背景
            Bg = l000023.CreateTriggerObject(name + "/Bg");
            Sprite[] bgSprites = Resources.LoadAll<Sprite>("Level/Common/Texture/Bg_" + l000023.levelData.id + "_" + name);
            l000023.DrawTiledTexture(bgSprites, Bg.transform);
            // 入口对象
            Player = l000023.CreateTriggerObject(name + "/Player", true);

            xiaoguitou = l000023.CreateTriggerObject(name + "/xiaoguitou", true);
            dama = l000023.CreateTriggerObject(name + "/dama", true);
            duyan = l000023.CreateTriggerObject(name + "/duyan", true);
            jiroulao = l000023.CreateTriggerObject(name + "/jiroulao", true);
            qiezinan = l000023.CreateTriggerObject(name + "/qiezinan", true);

            AYun_1 = l000023.CreateTriggerObject(name + "/yun_1");
            AYun_2 = l000023.CreateTriggerObject(name + "/yun_2");
            QiPao = l000023.CreateTriggerObject(name + "/qipao");
            JianTou = l000023.CreateTriggerObject(name + "/jiantou", true);

        }

        /// <summary>
        /// Clicking JianTou switches stages inside ChangeStage's callback: the property toggles the
        /// stages and removes the looping sound, then StartToJump runs. Clicking any of the five
        /// characters knocks the player over, and clicking Player does nothing.
        /// </summary>
        public void OnPointerClick(GameObject target)
        {
            if (target == JianTou)
            {
                l000023.ChangeStage(() =>
                {
                    l000023.curStageName = "StageB";
                    l000023.StartToJump();

                });
            }
            else if (target == xiaoguitou || target == dama || target == duyan || target == jiroulao || target == qiezinan)
            {
                l000023.HitPlayer(target);
            }
            else if (target == Player)
            {
            }
        }

        public bool OnItemDragEnded(List<GameObject> colliderList, GameObject dragTarget)
        {
            // StageA accepts no drops.
            bool isCorrect = false;

            return isCorrect;
        }
    }


    // Stage B 第二舞台
    public class StageB : IStage
    {
        public L000023 l000023;
        public GameObject gameObject;

        // 背景
        public GameObject Bg;
        // 树枝1
        public GameObject ShuZhi_1;
        // 树枝2
        public GameObject ShuZhi_2;
        // 树枝3
        public GameObject ShuZhi_3;
        // 鸟
        public GameObject Bird;
        // 张无极
        public GameObject Player;
        // 崖壁1
        public GameObject YaBi_1;
        // 崖壁2
        public GameObject YaBi_2;
        // 鸟窝
        public GameObject BirdHole;
        // 树枝区域集合
        public GameObject QuYu;
        /// <summary>
        /// Filled once in the constructor from QuYu's direct children; OnItemDragEnded uses it to
        /// tell drop areas apart from other colliders.
        /// </summary>
        public List<GameObject> ShuZhiQuYu = new List<GameObject>();
        public string name = "StageB";

        /// <summary>
        /// Requires a child named "StageB"; it loads the background the same way StageA does.
        /// </summary>
        public StageB(GameObject blackBoard)
        {
            gameObject = blackBoard.transform.FindChild("StageB").gameObject;
            l000023 = blackBoard.GetComponent<L000023>();

            // 加载背景
            Bg = l000023.CreateTriggerObject(name + "/Bg");
            Sprite[] bgSprites = Resources.LoadAll<Sprite>("Level/Common/Texture/Bg_" + l000023.levelData.id + "_" + name);
            l000023.DrawTiledTexture(bgSprites, Bg.transform);

            // 树枝1
            ShuZhi_1 = l000023.CreateTriggerObject(name + "/shuzhi_1", true);
            // 树枝2
            ShuZhi_2 = l000023.CreateTriggerObject(name + "/shuzhi_2", true);
            // 树枝3
            ShuZhi_3 = l000023.CreateTriggerObject(name + "/shuzhi_3", true);
            // 鸟
            Bird = l000023.CreateTriggerObject(name + "/niao", false);
            // 鸟窝
            BirdHole = l000023.CreateTriggerObject(name + "/dong", false);
            // 树枝区域
            QuYu = l000023.CreateTriggerObject(name + "/QuYu", false);
            // Enumerating a Transform yields only its direct children.
            foreach (Transform item in QuYu.transform)
            {
                ShuZhiQuYu.Add(item.gameObject);
            }
        }

        /// <summary>
        /// Each ShuZhi click raises GetShuZhiNum, plays a sound, and grants one item keyed B023001,
        /// B023002 or B023003. It also hides the scene object and asks L000023 whether all three
        /// are now collected.
        /// </summary>
        public void OnPointerClick(GameObject target)
        {
            if (target == ShuZhi_1)
            {
                l000023.GetShuZhiNum += 1;
                SoundManager.instance.PlaySound("sfx/Sound/L000023/获得与付出树木折断", false);
                l000023.OnItemClickCallback(new ItemVO(l000023.levelData.allItemDic["B023001"], 1));
                ShuZhi_1.SetActive(false);
                l000023.ShowWhereInsertShuZhi();
            }
            else if (target == ShuZhi_2)
            {
                l000023.GetShuZhiNum += 1;
                SoundManager.instance.PlaySound("sfx/Sound/L000023/获得与付出树木折断", false);
                l000023.OnItemClickCallback(new ItemVO(l000023.levelData.allItemDic["B023002"], 1));

                ShuZhi_2.SetActive(false);
                l000023.ShowWhereInsertShuZhi();
            }
            else if (target == ShuZhi_3)
            {
                l000023.GetShuZhiNum += 1;
                SoundManager.instance.PlaySound("sfx/Sound/L000023/获得与付出树木折断", false);
                l000023.OnItemClickCallback(new ItemVO(l000023.levelData.allItemDic["B023003"], 1));

                ShuZhi_3.SetActive(false);
                l000023.ShowWhereInsertShuZhi();
            }

        }

        public bool OnItemDragEnded(List<GameObject> colliderList, GameObject dragTarget)
        {
            bool isCorrect = false;
            GameObject tempHitArea = null;
            // Scans the overlapping colliders in order until one is a registered drop area.
            for (int i = 0; i < colliderList.Count; i++)
            {
                tempHitArea = colliderList[i];
                if (ShuZhiQuYu.Contains(tempHitArea))
                    {
                    // The item id says which of the three scene branches gets moved onto the hit
                    // area. Only the first overlapping area in colliderList takes the drop.
                    if (dragTarget.GetComponent<UIDragItem>().itemVO.itemId == "B023002")
                    {
                        isCorrect = true;
                        l000023.PutShuZhiNum += 1;

                        // The scene ShuZhi is placed at the hit area's x and y with z -6.
                        float tempX = tempHitArea.transform.position.x;
                        float tempY = tempHitArea.transform.position.y;
                        ShuZhi_2.transform.position = new Vector3(tempX, tempY, -6f);
                        // For areas 2, 3 and 9 the area is hidden and the sprite flipped. The
                        // collider offset's x is negated so the hitbox follows the flip, e.g.
                        // (0.4, 0.1) becomes (-0.4, 0.1).
                        if (tempHitArea.gameObject.name == "shuzhiquyu_2" || tempHitArea.gameObject.name == "shuzhiquyu_3" || tempHitArea.gameObject.name == "shuzhiquyu_9")
                        {
                            tempHitArea.SetActive(false);
                            ShuZhi_2.GetComponent<SpriteRenderer>().flipX = true;
                            Vector2 tempColliderOffset = ShuZhi_2.GetComponent<BoxCollider2D>().offset;
                            ShuZhi_2.GetComponent<BoxCollider2D>().offset = new Vector2(-1 * tempColliderOffset.x, tempColliderOffset.y);
                        }
                        // Reactivated because the click that collected it had hidden it.
                        ShuZhi_2.SetActive(true);

                    }
                    else if (dragTarget.GetComponent<UIDragItem>().itemVO.itemId == "B023001")
                    {

                        isCorrect = true;
                        l000023.PutShuZhiNum += 1;
                        float tempX = tempHitArea.transform.position.x;
                        float tempY = tempHitArea.transform.position.y;
                        ShuZhi_1.transform.position = new Vector3(tempX, tempY, -6f);

                        if (tempHitArea.gameObject.name == "shuzhiquyu_2" || tempHitArea.gameObject.name == "shuzhiquyu_3" || tempHitArea.gameObject.name == "shuzhiquyu_9")
                        {
                            tempHitArea.SetActive(false);
                            ShuZhi_1.GetComponent<SpriteRenderer>().flipX = true;
                            Vector2 tempColliderOffset = ShuZhi_1.GetComponent<BoxCollider2D>().offset;
                            ShuZhi_1.GetComponent<BoxCollider2D>().offset = new Vector2(-1 * tempColliderOffset.x, tempColliderOffset.y);
                        }
                        ShuZhi_1.SetActive(true);
                    }
                    else if (dragTarget.GetComponent<UIDragItem>().itemVO.itemId == "B023003")
                    {

                        isCorrect = true;
                        l000023.PutShuZhiNum += 1;
                        float tempX = tempHitArea.transform.position.x;
                        float tempY = tempHitArea.transform.position.y;
                        ShuZhi_3.transform.position = new Vector3(tempX, tempY, -6f);
                        if (tempHitArea.gameObject.name == "shuzhiquyu_2" || tempHitArea.gameObject.name == "shuzhiquyu_3" || tempHitArea.gameObject.name == "shuzhiquyu_9")
                        {
                            tempHitArea.SetActive(false);
                            ShuZhi_3.GetComponent<SpriteRenderer>().flipX = true;
                            Vector2 tempColliderOffset = ShuZhi_3.GetComponent<BoxCollider2D>().offset;
                            ShuZhi_3.GetComponent<BoxCollider2D>().offset = new Vector2(-1 * tempColliderOffset.x, tempColliderOffset.y);
                        }
                        ShuZhi_3.SetActive(true);
                    }
                    // Checks after every accepted drop; the areas only fade out once PutShuZhiNum
                    // reaches exactly 3.
                    l000023.HideShuZhiQuYu();
                    break;
                }
            }


            // False when no collider in the list is a drop area, or when the dragged item id is
            // none of the three.
            return isCorrect;
        }
    }
}

namespace LevelLogic
{
    /// <summary>
    /// Falls straight down at Speed once CanJump is set. Each tagged trigger hit may stop it
    /// through onJumpManEvent, and onJumpManFinishEvent fires once it reaches the target y.
    /// </summary>
    public class L000023Player : MonoBehaviour
    {
        /// <summary>
        /// Replaced by the result of every tagged trigger hit, so it holds the latest IsTouch
        /// answer.
        /// </summary>
        private bool m_isTouchToStop;
        private bool m_canJump;

        public JumpManDelegate onJumpManEvent;
        public JumpManFinishDelegate onJumpManFinishEvent;

        public bool CanJump
        {
            set { m_canJump = value; }

        }


        /// <summary>
        /// Units per second along local y.
        /// </summary>
        private float Speed = 10f;
        private Vector3 m_targetPos;
        public Vector3 TargetPos
        {
            set { m_targetPos = value; }
        }

        private Vector3 m_pos;
        public Vector3 Pos
        {
            set 
            {
                m_pos = value;
                // Setting Pos moves the transform immediately, before any movement is enabled.
                transform.localPosition = m_pos;
            }
        }

        private float time;
        // Use this for initialization
        void Start()
        {

        }

        // Update is called once per frame
        void Update()
        {
            // Each frame moves Speed * deltaTime down and forces z to -1. At 60 fps a step is
            // about 0.167 units, so the last step can go up to that far past the target.
            if (m_canJump && !m_isTouchToStop)
            {
                time += Time.deltaTime;
                float temp = Speed * Time.deltaTime;
                if (transform.localPosition.y > m_targetPos.y)
                {
                    transform.localPosition = new Vector3(transform.localPosition.x, transform.localPosition.y - temp, -1f);
                }
                else if (transform.localPosition.y <= m_targetPos.y)
                {
                    // Fires every frame while the jumper is at or below the target and still
                    // allowed to move.
                    onJumpManFinishEvent();

                }
            }
        }
        void OnTriggerEnter2D(Collider2D collision)
        {
            // Only colliders tagged "Collision" are passed to onJumpManEvent.
            if (collision.tag == "Collision")
            {
                m_isTouchToStop = onJumpManEvent(collision.gameObject);
            }
        }

        /// <summary>
        /// 通知
        /// </summary>
        public delegate void JumpManFinishDelegate();
        /// <summary>
        /// 通知
        /// </summary>
        /// <param name="go"></param>
        /// <returns></returns>
        public delegate bool JumpManDelegate(GameObject go);
    }
}
