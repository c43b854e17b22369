/*
 * Runs the same tap-to-move chase as L000009 with a gem goal and a door. The player must touch
 * BaoShi, which reveals Exit, and then reach Exit while avoiding three patrolling guards. The Men
 * obstacle starts removed from the navmesh, so the door is open; taking BaoShi before touching
 * JiGuan adds it back and closes the door. Touching JiGuan first sets isJiGuanOpen, which keeps
 * the door open. All handlers act only while levelState is LevelState.normal.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;

public class L000010 : BaseLogic {
    PolyNav2D polyNav2D;
    PolyNavAgent Player;
    LevelLogic.PatrolAgent Guard1;
    LevelLogic.PatrolAgent Guard2;
    LevelLogic.PatrolAgent Guard3;
    PolyNavObstacle Men;

    GameObject JiGuan;
    GameObject BaoShi;
    GameObject Exit;
    GameObject ExitTips;
    bool isJiGuanOpen;

    // Use this for initialization
    void Start()
    {
        base.Init();

        GameObject Bg = CreateTriggerObject("Bg", false);
        Sprite[] bgSprite = Resources.LoadAll<Sprite>("Level/Common/Texture/Bg_" + levelData.id);
        DrawTiledTexture(bgSprite, Bg.transform);

        // The @PolyNav2D child must exist, because Men is removed from and added back to this
        // navmesh.
        polyNav2D = this.gameObject.transform.FindChild("@PolyNav2D").GetComponent<PolyNav2D>();

        Player = CreateTriggerObject("Player", false).GetComponent<PolyNavAgent>();
        //Polygon NavMesh不包含避障，这里自己用一个小逻辑来判断和玩一的碰撞，做个简单处理
        Player.gameObject.AddComponent<LevelLogic.PatrolAgent>();
        // The player's PatrolAgent has no patrol points and only forwards trigger events to
        // PlayerCollisionSomeThing. Its Start also sets the player's speed to its default of 3.5.
        Player.gameObject.GetComponent<LevelLogic.PatrolAgent>().onTriggerEnterEvent += PlayerCollisionSomeThing;

        Guard1 = CreateTriggerObject("Guard1", false).AddComponent<LevelLogic.PatrolAgent>();
        Guard1.onTriggerEnterEvent += OnCollisionPlayer;
        Guard1.maxSpeed = 5.25F;
        Guard1.patrolPointList = new Vector2[] { new Vector2(-2.74F, 1.15F), new Vector2(1.54F, 1.15F), new Vector2(1.54F, 2.76F), new Vector2(-2.74F, 2.76F) };

        Guard2 = CreateTriggerObject("Guard2", false).AddComponent<LevelLogic.PatrolAgent>();
        Guard2.onTriggerEnterEvent += OnCollisionPlayer;
        // Guard2 walks at 3.15 here, slower than the 3.50 used in L000009; the routes are
        // otherwise the same.
        Guard2.maxSpeed = 3.15F;
        Guard2.patrolPointList = new Vector2[] { new Vector2(-2.62F, -3.14F), new Vector2(-2.62F, -0.12F) };

        Guard3 = CreateTriggerObject("Guard3", false).AddComponent<LevelLogic.PatrolAgent>();
        Guard3.onTriggerEnterEvent += OnCollisionPlayer;
        Guard3.maxSpeed = 5.25F;
        Guard3.patrolPointList = new Vector2[] { new Vector2(6.48F, -3.31F), new Vector2(-0.33F, -3.31F) };

        Men = CreateTriggerObject("@PolyNav2D/Men", false).GetComponent<PolyNavObstacle>();
        // Removing Men at start leaves the door passable; it comes back only in the BaoShi branch
        // below.
        polyNav2D.RemoveObstacle(Men);

        JiGuan = CreateTriggerObject("JiGuan", false);
        BaoShi = CreateTriggerObject("BaoShi", false);
        Exit = CreateTriggerObject("Exit", false);
        ExitTips = CreateTriggerObject("ExitTips", false);

        // Exit and its tip stay hidden until BaoShi is taken, and an inactive Exit raises no
        // trigger.
        Exit.SetActive(false);
        ExitTips.SetActive(false);
    }

    // Update is called once per frame
    void Update()
    {
        if (levelState == LevelState.normal)
        {
            if (Input.GetMouseButtonUp(0) || Input.touchCount > 0 && Input.GetTouch(0).phase == TouchPhase.Ended)
            {
                Vector3 mousePosition = Vector3.zero;

                if (Input.GetMouseButtonUp(0))
                {
                    mousePosition = Input.mousePosition;
                }
                else if (Input.GetTouch(0).phase == TouchPhase.Ended)
                {
                    mousePosition = Input.GetTouch(0).position;
                }

                Vector3 realPos = DisplayManager.mainCamera.GetComponent<Camera>().ScreenToWorldPoint(mousePosition);

                Player.SetDestination(new Vector2(realPos.x, realPos.y));
            }
        }
    }

    void OnCollisionPlayer(GameObject gameObject, GameObject collisionObject)
    {
        if (levelState == LevelState.normal)
        {
            if (collisionObject == Player.gameObject)
            {
                // The player is stopped along with the catching guard so that neither keeps moving
                // after the catch.
                Player.Stop();
                gameObject.GetComponent<LevelLogic.PatrolAgent>().StopMove();

                SoundManager.instance.PlaySound("sfx/Sound/L000010/被抓音效", false);

                LevelFinish(false, "这些门卫都是练过轻功的吧，完全躲不开啊，跑得好快，我看他们都可以参加马拉松了。", 0F);
            }
        }
    }

    void PlayerCollisionSomeThing(GameObject gameObject, GameObject collisionObject)
    {
        if (levelState == LevelState.normal)
        {
            if (collisionObject == JiGuan)
            {
                SoundManager.instance.PlaySound("sfx/Sound/L000010/打开机关门", false);
                isJiGuanOpen = true;
                // Disabling the collider stops JiGuan from triggering again. The sprite is loaded
                // from resPath + Texture/jiguan2.
                JiGuan.GetComponent<BoxCollider2D>().enabled = false;
                JiGuan.GetComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>(resPath + "Texture/jiguan2");
            }
            else if (collisionObject == BaoShi)
            {
                Exit.SetActive(true);
                ExitTips.SetActive(true);

                // Hiding BaoShi keeps this branch from running a second time.
                BaoShi.SetActive(false);

                SoundManager.instance.PlaySound("sfx/Sound/L000010/捡起宝石", false);
                // The gem is handed over as item B011001, which must exist in
                // levelData.allItemDic.
                OnItemClickCallback(new ItemVO(levelData.allItemDic["B011001"], 1), null);

                // Example: touching JiGuan and then BaoShi leaves the door open. Touching BaoShi
                // first adds Men back as a navmesh obstacle, swaps its sprite to menguan, and
                // plays the mechanism sound 1 s later.
                if (!isJiGuanOpen)
                {
                    SoundManager.instance.PlayDelayedSound("sfx/Sound/L000010/打开机关门", false, 1F);

                    polyNav2D.AddObstacle(Men);
                    Men.GetComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>(resPath + "Texture/menguan");
                }
            }
            else if (collisionObject == Exit)
            {

                Player.Stop();
                // With zero delay, the result window opens on the first resume of OnLevelFinish.
                LevelFinish(true, "列祖列宗们，不孝子孙有忌终于拿回了咱们老张家的祖传宝贝了，呜呜呜。", 0F);

            }
        }
    }

    /// <summary>
    /// 特殊逻辑：需要添加获取成功前的演出工作，所以重写了父类的逻辑，
    /// 把LevelFinish调用延时了
    /// </summary>
    public override void LevelFinish(bool value, string dialog = "", float delay = 1.5F)
    {
        base.LevelFinish(value, dialog, delay);
        StartCoroutine(OnLevelFinish(value, dialog, delay));
    }

    IEnumerator OnLevelFinish(bool value, string dialog = "", float delay = 1.5F)
    {
        yield return new WaitForSeconds(delay);

        ShowResultWindow(value, dialog);
    }

    // GUI绘制函数
    void OnGUI()
    {
    }
}
