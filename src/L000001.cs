/*
 * Runs a level driven by a heat timer: while levelState is start, Update advances scaled time,
 * adds one fire sprite every 8 scaled seconds, and fails the level once 88 are reached. Clicks on
 * scene objects either change the heat rate, clear the fires through RemoveALLFire, or end the
 * level; each ending first moves levelState off start so the timer stops. m_timeSpeed is shared by
 * Update, the click handler, the book drop and RemoveALLFire, which resets it to 1 or 2.
 */
using System;
using System.Collections;
using UnityEngine;
using DG.Tweening;
using System.Collections.Generic;

public class L000001 : BaseLogic
{
    private GameObject m_Player;
    private GameObject m_DoorLeft;
    private GameObject m_DoorRight;
    private GameObject m_Book;
    private GameObject m_FireContainer;
    private GameObject m_DropClothes;
    private GameObject m_Wind;
    private GameObject FoXiangHead;
    private GameObject Fire;
    private GameObject Zuo;
    private GameObject ShuZhi;


    /// <summary>
    /// Scaled seconds since the last fire was added; reset to 0 by each AddFire step in Update and
    /// by RemoveALLFire.
    /// </summary>
    private float m_time;

    /// <summary>
    /// Scaled seconds of heat counted toward m_totalTime; only RemoveALLFire resets it.
    /// </summary>
    private float m_curTime;
    
    //火烧身的时间，每8s加一个状态
    private float m_totalTime = 88f;

    /// <summary>
    /// Multiplier on elapsed time: each click on the undressed player adds 1, using the book adds
    /// 1, and RemoveALLFire resets it to 2 with the book or 1 without. At speed 2 the 88 s limit
    /// arrives after 44 real seconds.
    /// </summary>
    private int m_timeSpeed = 1;

    /// <summary>
    /// Index of the next fire, 0 for the first; it sets both the fire's place on the arc and the
    /// face tint.
    /// </summary>
    private int m_curFire;

    private int m_leftDoorClickCount;

    private bool m_isLeftDoorShaking;

    private bool m_isLeftDoorOpen;

    private bool isUseBook;

    private bool m_isClothesDrop;


    private void Start()
    {
        Init();

        m_Player = CreateTriggerObject("Player", true, null);
        m_DoorLeft = CreateTriggerObject("DoorLeft", true, null);
        m_DoorRight = CreateTriggerObject("DoorRight", true, null);
        m_Book = CreateTriggerObject("Book", true, new ItemVO(levelData.allItemDic["B001001"],1));
        m_Wind = CreateTriggerObject("Wind", true, null);
        m_FireContainer = CreateTriggerObject("FireContainer", false, null);
        FoXiangHead = CreateTriggerObject("FoXiangHead", true, null);
        Fire = CreateTriggerObject("Fire", false, null);
        Zuo = CreateTriggerObject("Zuo", true, null);
        ShuZhi = CreateTriggerObject("ShuZhi", true, null);


        Transform bg = CreateTriggerObject("Bg", false, null).transform;
        //获取背景图片资源并加载
        Sprite[] bgSpriteArr = Resources.LoadAll<Sprite>("Level/Common/Texture/Bg_" + levelData.id);
        DrawTiledTexture(bgSpriteArr, bg, false);

        Fire.SetActive(false);
        m_Wind.SetActive(false);
    }

    protected override void OnPointerClick(GameObject target)
    {
        base.OnPointerClick(target);

        // The first click undresses the player and clears the heat; later clicks only make the
        // heat build faster.
        if (target.Equals(m_Player))
        {
            if (!m_isClothesDrop)
            {
                SoundManager.instance.PlaySound("sfx/Sound/L000001/脱衣服");
                ToolTip.Instance.ShowToolTip("T001001", UITPTYPE.TALK, m_Player, "练功好热好热，脱掉衣服好凉快！！！");
                DropClothes();
            }
            else
            {
                m_timeSpeed++;
                ToolTip.Instance.ShowToolTip("T001002", UITPTYPE.TALK, m_Player, "姑姑叫俺好好练功，俺要加油撸！好热好热！");
            }
        }
        else if (!target.Equals(m_DropClothes))
        {
            // Clicks on the dropped clothes fail the outer check and do nothing.
            // m_isLeftDoorShaking drops clicks during the 0.2 s shake, and an open door takes no
            // more clicks.
            if (target.Equals(m_DoorLeft) && !m_isLeftDoorOpen)
            {
                if (!m_isLeftDoorShaking)
                {
                    SoundManager.instance.PlaySound("sfx/Sound/L000001/推石门");
                    m_isLeftDoorShaking = true;
                    m_DoorLeft.transform.FindChild("DoorClose").GetComponent<Animator>().Play("DoorShake");
                    StartCoroutine(LeftDoorClickCount());
                }
            }
            else if (target.Equals(m_DoorRight))
            {
                SoundManager.instance.PlaySound("sfx/Sound/L000001/推石门");
                m_DoorRight.transform.FindChild("DoorClose").GetComponent<Animator>().Play("DoorShake");
            }
            else if (target == FoXiangHead)//佛祖
            {
                SoundManager.instance.PlaySound("sfx/Sound/L000001/巨石落下声");
                // Leaving the start state stops the heat timer in Update, so it cannot reach its
                // own failure while this ending plays out.
                levelState = BaseLogic.LevelState.progress;

                FoXiangHead.transform.DOLocalRotate(new Vector3(0, 0, -90), 1f);
                FoXiangHead.transform.DOLocalMove(new Vector3(5.31f, -2.09f, FoXiangHead.transform.localPosition.z), 0.5f).OnComplete(() =>
                {
                    base.LevelFinish(false, string.Empty, 1.5f);
                    SoundManager.instance.PlayDelayedSound("sfx/Sound/L000001/走火入魔声效", false, 1f);
                    LevelFinish(false, "张有忌被这突然奇来的声音吓了一大跳，心智混乱导致功法出错，走火入魔……", 1.5f);
                });
            }
            else if (target == Zuo)//草
            {
                SoundManager.instance.PlaySound("sfx/Sound/L000001/烧火声");
                levelState = BaseLogic.LevelState.progress;
                Fire.SetActive(true);

                // The tooltip is placed 1.2 units above the player's world position.
                ToolTip.Instance.ShowToolTip("T001003", UITPTYPE.TALK, "火火火火火！！！", new Vector3(m_Player.transform.position.x, m_Player.transform.position.y + 1.2f, m_Player.transform.position.z), 0f, 2.0f);

                LevelFinish(false, "唉，姑姑特意帮我做的草堆都被烧了个窟窿，这次要被姑姑训了。", 2f);
            }
            else if (target == ShuZhi)
            {
                SoundManager.instance.PlaySound("sfx/Sound/L000001/木头折断音效");
                levelState = BaseLogic.LevelState.progress;
                ShuZhi.GetComponent<SpriteRenderer>().sprite =
                    Resources.Load<Sprite>(resPath + "Texture/zheduandeshuzhi");

                SoundManager.instance.PlayDelayedSound("sfx/Sound/L000001/走火入魔声效", false, 1f);
                LevelFinish(false, "被吓到了，心智混乱，走火入魔而死！", 1.5f);

            }
            else if (target == m_Book)//道具：纸条
            {
                SoundManager.instance.PlaySound("sfx/Sound/L000001/获得纸张");

            }
        }


    }

    public override bool OnItemDragEnded(List<GameObject> colliderList, GameObject dragTarget)
    {
        bool value = false;

        SoundManager.instance.PlaySound("sfx/Sound/L000001/使用玉女心经音效");

        // The use sound above plays on every drop; only B001001 dropped on the player itself shows
        // the book and raises the heat rate by one.
        if (colliderList.Contains(m_Player) && dragTarget.GetComponent<UIDragItem>().itemVO.itemId == "B001001")
        {
            m_Player.transform.FindChild("book").gameObject.SetActive(true);

            isUseBook = true;
            m_timeSpeed++;

            value = true;


            ToolTip.Instance.ShowToolTip("T001004", UITPTYPE.TALK, m_Player, "姑姑的玉女心经！哈哈哈！");

        }

        return value;
    }

    public override void LevelFinish(bool value, string content = "", float delay = 1.5f)
    {
        base.LevelFinish(value);
        StartCoroutine(OnLevelFinish(value, content, delay));
    }

    IEnumerator OnLevelFinish(bool value, string content = "", float delay = 1.5f)
    {
        yield return new WaitForSeconds(delay);
        ShowResultWindow(value, content);
    }

    void Update()
    {

        if (levelState == LevelState.start)
        {

            float deltaTime = Time.deltaTime;

            m_curTime += deltaTime * m_timeSpeed;

            // At speed 1 fires are added at about 8, 16, … 80 scaled seconds, ten in all (indices
            // 0 to 9), and the 88 s limit is checked first, so the failing frame adds no further
            // fire.
            if (m_curTime >= m_totalTime)
            {
                levelState = LevelState.progress;
                m_Player.transform.FindChild("redEye").gameObject.SetActive(true);

                ToolTip.Instance.ShowToolTip("T001005", UITPTYPE.TALK, m_Player, "啊啊啊啊啊，好难过！");
                SoundManager.instance.PlayDelayedSound("sfx/Sound/L000001/走火入魔声效", false, 1f);
                LevelFinish(false, "张有忌还是没能依靠功法压制住内热，走火入魔了，年轻人果然是阳火旺盛啊。", 2f);

                return;
            }
            else
            {
                m_time += deltaTime * m_timeSpeed;
                if (m_time >= 8)
                {
                    //每隔8s，增加一个火球
                    m_time = 0;
                    AddFire();
                }
            }
        }
    }

    void AddFire()
    {
        GameObject instance = GameManager.instance.Instantiate((GameObject)Resources.Load(resPath + "Fire"), m_FireContainer.transform, true);

        float r = 3;

        // The angle in radians starts at 180° and steps −20°. Fire 0 sits at (−3, 0), and fire 9
        // at 0° sits at (3, 0), which places the fires on an upper semicircle of radius 3.
        float angle = (180 - 20 * m_curFire) * Mathf.PI / 180;

        float x = r * Mathf.Cos(angle);

        float y = r * Mathf.Sin(angle);

        instance.transform.localPosition = new Vector3(x, y, 0);

        // per runs from 0 for the first fire to 1 for the tenth, so the face's green and blue fall
        // from 1 to 0.5; fire 3 gives per = 1/3 and a tint of about (1, 0.83, 0.83).
        float per = m_curFire / 9f;

        m_Player.transform.FindChild("face").GetComponent<SpriteRenderer>().color = new Color(1, 1 - per / 2, 1 - per / 2, 1);

        m_curFire++;


    }

    void RemoveALLFire()
    {
        // Destroy takes effect at the end of the frame, so childCount and the child indices stay
        // stable while this loop runs.
        for (int i = 0; i < m_FireContainer.transform.childCount; i++)
        {
            GameObject target = m_FireContainer.transform.GetChild(i).gameObject;
            Destroy(target);
        }

        m_curTime = 0;
        m_time = 0;
        m_curFire = 0;

        // The book's speed bonus survives a reset, but extra clicks on the player do not.
        if (isUseBook)
        {
            m_timeSpeed = 2;
        }
        else
        {
            m_timeSpeed = 1;
        }
        m_Player.transform.FindChild("face").GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, 1);
    }

    void DropClothes()
    {
        // Setting the flag first sends the next player click to the speed-up branch instead.
        m_isClothesDrop = true;

        m_Player.transform.FindChild("body").gameObject.GetComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>(resPath + "Texture/Player/body_naked");

        RemoveALLFire();

        m_DropClothes = GameManager.instance.Instantiate(Resources.Load<GameObject>(resPath + "DropClothes"), this.gameObject.transform, true);
        m_DropClothes.transform.localPosition = new Vector3(0, 0, -3);
        m_DropClothes.transform.localScale = new Vector3(1.2f, 1.2f, 1.2f);
        // The clothes are created at runtime, so a listener is attached here with its onTrigger
        // pointed at the inherited OnTrigger handler.
        m_DropClothes.AddComponent<EventTriggerListener>().onTrigger = OnTrigger;

        Vector3[] path = new Vector3[2];

        path[0] = new Vector3(3.47f, -0.28f, -3);
        path[1] = new Vector3(5.02f, -2.49f, -3);

        // The clothes fly from their spawn point through the two points along a Catmull-Rom curve
        // in 0.8 s.
        m_DropClothes.transform.DOPath(path, 0.8f, PathType.CatmullRom);
    }


    IEnumerator LeftDoorClickCount()
    {

        // The counter is raised before the wait and the door opens when it equals 1, so the first
        // accepted click opens it.
        m_leftDoorClickCount++;
        yield return new WaitForSeconds(0.2f);
        m_isLeftDoorShaking = false;

        if (m_leftDoorClickCount == 1)
        {
            SoundManager.instance.PlaySound("sfx/Sound/L000001/风声");

            // Stopping the timer and clearing the fires keep the heat from ending the level during
            // the 1.5 s before the result window.
            levelState = BaseLogic.LevelState.progress;

            m_isLeftDoorOpen = true;

            m_DoorLeft.transform.FindChild("DoorClose").GetComponent<SpriteRenderer>().DOFade(0, 0.8f);
            m_DoorLeft.transform.FindChild("DoorOpen").gameObject.SetActive(true);

            m_Wind.SetActive(true);

            m_Wind.transform.DOLocalMove(new Vector3(0, 0, -3), 1).SetEase(Ease.OutExpo);

            RemoveALLFire();

            m_Player.transform.FindChild("face").gameObject.SetActive(true);

            LevelFinish(true, "张有忌利用意念推开了石门，一阵凉风袭来，带走了他身上的热气，顿时感觉胯下一阵凉爽。", 1.5f);
        }

    }
}
