/*
 * Runs a chase level on a polygon navmesh. Each tap or click sends the player toward that world
 * point, while three guards loop fixed patrol routes through PatrolAgent. PatrolAgent trigger
 * events decide the outcome: a guard touching the player loses the level, and the player touching
 * Exit wins it. Input and both handlers act only while levelState is LevelState.normal.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;

public class L000009 : BaseLogic
{
    PolyNavAgent Player;
    LevelLogic.PatrolAgent Guard1;
    LevelLogic.PatrolAgent Guard2;
    LevelLogic.PatrolAgent Guard3;

    GameObject Exit;

    // Use this for initialization
    void Start()
    {
        base.Init();

        GameObject Bg = CreateTriggerObject("Bg", false);
        Sprite[] bgSprite = Resources.LoadAll<Sprite>("Level/Common/Texture/Bg_" + levelData.id);
        DrawTiledTexture(bgSprite, Bg.transform);

        Player = CreateTriggerObject("Player", false).GetComponent<PolyNavAgent>();
        //Polygon NavMesh不包含避障，这里自己用一个小逻辑来判断和玩一的碰撞，做个简单处理
        Player.gameObject.AddComponent<LevelLogic.PatrolAgent>();
        // The player's PatrolAgent gets no patrol points, so it never patrols and only raises
        // trigger events. Its Start still sets the player's nav speed to its default of 3.5.
        Player.GetComponent<LevelLogic.PatrolAgent>().onTriggerEnterEvent += onCollisionExit;

        Exit = CreateTriggerObject("Exit", false);

        Guard1 = CreateTriggerObject("Guard1", false).AddComponent<LevelLogic.PatrolAgent>();
        Guard1.onTriggerEnterEvent += onCollisionPlayer;
        Guard1.maxSpeed = 5.25F;
        // Guard1 loops these four corners as a rectangle; the two-point lists of Guard2 and Guard3
        // make those guards walk back and forth.
        Guard1.patrolPointList = new Vector2[] { new Vector2(-2.74F, 1.15F), new Vector2(1.54F, 1.15F), new Vector2(1.54F, 2.76F), new Vector2(-2.74F, 2.76F) };

        Guard2 = CreateTriggerObject("Guard2", false).AddComponent<LevelLogic.PatrolAgent>();
        Guard2.onTriggerEnterEvent += onCollisionPlayer;
        Guard2.maxSpeed = 3.50F;
        Guard2.patrolPointList = new Vector2[] { new Vector2(-2.62F, -3.14F), new Vector2(-2.62F, -0.12F) };

        Guard3 = CreateTriggerObject("Guard3", false).AddComponent<LevelLogic.PatrolAgent>();
        Guard3.onTriggerEnterEvent += onCollisionPlayer;
        Guard3.maxSpeed = 5.25F;
        Guard3.patrolPointList = new Vector2[] { new Vector2(6.48F, -3.31F), new Vector2(-0.33F, -3.31F) };

    }

    // Update is called once per frame
    void Update()
    {
        if (levelState == LevelState.normal)
        {
            // Because && binds tighter than ||, this means mouse-up or an ended first touch. The
            // touch branch below is reached only when touchCount > 0.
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

                // Only x and y of the converted point are kept for the 2D destination.
                Vector3 realPos = DisplayManager.mainCamera.GetComponent<Camera>().ScreenToWorldPoint(mousePosition);

                Player.SetDestination(new Vector2(realPos.x, realPos.y));
            }
        }
    }

    void onCollisionPlayer(GameObject gameObject, GameObject collisionObject)
    {
        if (levelState == LevelState.normal)
        {
            if (collisionObject == Player.gameObject)
            {
                // Only the guard that caught the player stops; the others keep patrolling.
                gameObject.GetComponent<LevelLogic.PatrolAgent>().StopMove();
                SoundManager.instance.PlaySound("sfx/Sound/L000010/被抓音效", false);

                Player.Stop();
                // A delay of 0 opens the result window on the coroutine's first resume.
                LevelFinish(false, "这些门卫都是练过轻功的吧，完全躲不开啊，跑得好快，我看他们都可以参加马拉松了。", 0F);
            }
        }
    }

    void onCollisionExit(GameObject gameObject, GameObject collisionObject)
    {
        if (levelState == LevelState.normal)
        {
            // Only the Exit object counts; other tagged colliders the player enters are ignored.
            if (collisionObject == Exit)
            {
                Player.Stop();
                LevelFinish(true, "哈哈，小爷我的轻功果然了得，瞧瞧这些傻大个 都没发现我！", 0F);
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
