/*
 * Runs an escape level with several fatal clicks and one exit. Clicking the bones reveals item
 * B002001, and dropping it on the player shows the player's Book child, which raises the strength
 * cost of pushing the door from 10 to 20 and switches the shake animation. Each door push runs
 * RightDoorClick, which drains the HpBar and fails the level when it reaches 0, while clicking the
 * mat reveals the burrows and wins. LevelFinish reports the result to the base class at once and
 * opens the result window after a delay.
 */
using System;
using System.Collections;
using UnityEngine;
using DG.Tweening;
using System.Collections.Generic;

public class L000002 : BaseLogic
{
    private GameObject m_Player;
    private GameObject m_Bones;
    private GameObject m_Book;
    private GameObject m_Door;
    private GameObject m_Mat;
    private GameObject m_Burrows;
    private GameObject m_Wall;
    private GameObject m_PlayerStand;
    private GameObject ZhiZhuArea;
    private GameObject DengZiArea;
    private GameObject Rope;
    private GameObject m_Mouse;
    private GameObject m_BrokenWall;

    private bool m_isRightDoorShaking;

    /// <summary>
    /// Strength taken per door push: 10 at first, 20 once the book has been used; RightDoorClick
    /// also picks its tooltip by this value.
    /// </summary>
    private float costHp = 10;

    private HpBar hpBar;


    private void Start()
    {
        Init();

        m_Player = CreateTriggerObject("Player", true, null);
        m_Bones = CreateTriggerObject("Bones", true, null);
        m_Book = CreateTriggerObject("Book", true, new ItemVO(levelData.allItemDic["B002001"], 1));
        m_Door = CreateTriggerObject("Door", true, null);
        m_Mat = CreateTriggerObject("Mat", true, null);
        m_Burrows = CreateTriggerObject("Burrows", false, null);
        m_Wall = CreateTriggerObject("Wall", true, null);
        m_PlayerStand = CreateTriggerObject("PlayerStand", false, null);
        ZhiZhuArea = CreateTriggerObject("ZhiZhuArea", true, null);
        DengZiArea = CreateTriggerObject("DengZiArea", true, null);
        Rope = CreateTriggerObject("Rope", false, null);
        m_Mouse = CreateTriggerObject("Mouse", true, null);
        m_BrokenWall = CreateTriggerObject("BrokenWall", true, null);

        Transform bg = CreateTriggerObject("Bg", false, null).transform;
        //获取背景图片资源并加载
        Sprite[] bgSpriteArr = Resources.LoadAll<Sprite>("Level/Common/Texture/Bg_" + levelData.id);
        DrawTiledTexture(bgSpriteArr, bg, false);

        // The book stays hidden until a click on the bones reveals it, which the bones branch
        // checks through activeSelf.
        m_Book.SetActive(false);
        m_Burrows.SetActive(false);
        m_PlayerStand.SetActive(false);

        hpBar = GameManager.instance.Instantiate(Resources.Load<GameObject>("UI/Level/MainUI/HpBar"), m_mainUI.transform, true).GetComponent<HpBar>();

        // The bar is inset from (-DisplayManager.cx, DisplayManager.cy) by half its own size, by
        // another 100 units in x, and by the top bar's height plus 40 in y.
        hpBar.transform.localPosition = new Vector2(-DisplayManager.cx + hpBar.sizeWidth / 2f + 100, DisplayManager.cy - hpBar.sizeHeight / 2f - m_mainUI.topBar.sizeDelta.y -40);
        hpBar.scale = 0.8f;
        hpBar.hpData = new HpData();
        hpBar.hpData.name = "张有忌";
        hpBar.hpData.hpName = "内力";
        ToolTip.Instance.ShowToolTip("T002006", UITPTYPE.TALK, m_Mouse, "仿佛在这茅草堆下隐藏着什么秘密。",0,float.MaxValue);

    }

    protected override void OnPointerClick(GameObject target)
    {
        base.OnPointerClick(target);

        if (target.Equals(m_Wall))
        {
            SoundManager.instance.PlaySound("sfx/Sound/L000002/指血书墙壁");

            ToolTip.Instance.ShowToolTip("T002001", UITPTYPE.TALK, m_Wall, "墙上留有血书：“我阳某人身怀绝技，却葬身于此！”。");
            m_Player.transform.FindChild("FaceCry").gameObject.SetActive(true);
            SoundManager.instance.PlayDelayedSound("sfx/Sound/L000002/哭", false, 0.7f);

            LevelFinish(false, "当张有忌看到身怀绝技的高人前辈都困于死地，心里一阵哀鸣，吐血而亡。", 2f);

        }
        else if (target.Equals(m_Player))
        {
            ToolTip.Instance.ShowToolTip("T002002", UITPTYPE.TALK, m_Player, "困在这里20年了，我的青春啊！！！咋出去呢？");
        }
        else if (target.Equals(m_Bones))
        {
            SoundManager.instance.PlaySound("sfx/Sound/L000002/骷髅");
            
            // A hidden book has not been revealed yet; once it is active the bones only give the
            // first tooltip. On reveal the book is tweened over 0.5 s to its resting spot.
            if (m_Book == null || m_Book.activeSelf)
            {
                ToolTip.Instance.ShowToolTip("T002003", UITPTYPE.TALK,"骨头你也想要？",new Vector3(m_Bones.transform.position.x, m_Bones.transform.position.y + 1, m_Bones.transform.position.z));
            }
            else
            {
                ToolTip.Instance.ShowToolTip("T002004", UITPTYPE.TALK,"我去，死人骨头你也碰？好吧，你胆子大，送你密籍一本，骚年。", new Vector3(m_Bones.transform.position.x, m_Bones.transform.position.y + 1, m_Bones.transform.position.z));

                m_Book.SetActive(true);
                m_Book.transform.DOLocalMove(new Vector3(-4.73f, -2.12f, -1), 0.5f).SetEase(Ease.OutExpo);
            }
        }
        else if(target.Equals(m_Door))
        {
            // m_isRightDoorShaking drops clicks until RightDoorClick clears it 0.2 s later, so
            // each push costs strength once; the animation depends on whether the player's Book
            // child is showing.
            if (!m_isRightDoorShaking)
            {
                m_isRightDoorShaking = true;
                if (m_Player.transform.FindChild("Book").gameObject.activeSelf)
                {
                    m_Door.transform.FindChild("DoorClose").GetComponent<Animator>().Play("DoorShake2");
                }
                else
                {
                    m_Door.transform.FindChild("DoorClose").GetComponent<Animator>().Play("DoorShake1");
                }

                StartCoroutine(RightDoorClick());

            }

        }
        else if (target.Equals(m_Mat))
        {
            SoundManager.instance.PlaySound("sfx/Sound/L000002/点击草堆的音效");
            SoundManager.instance.PlayDelayedSound("sfx/Sound/L000002/跳起来的声音", false, 0.5f);

            ToolTip.Instance.ShowToolTip("T002005", UITPTYPE.TALK,m_PlayerStand, "我了个去，居然是我拉粑粑的地方。");
            m_PlayerStand.SetActive(true);

            // The seated player and his book are hidden and replaced by the standing pose, while
            // the mat fades over 0.8 s to uncover the burrows.
            m_Player.transform.FindChild("Book").gameObject.SetActive(false);
            m_Player.SetActive(false);

            m_Mat.GetComponent<SpriteRenderer>().DOFade(0, 0.8f);
            m_Burrows.SetActive(true);

            LevelFinish(true, "张有忌找到了出口，居然在他拉屎的地方，这20年下面会不会……", 2f);
        }
        else if(target == ZhiZhuArea)
        {
            SoundManager.instance.PlaySound("sfx/Sound/L000002/吃");
            m_Player.transform.FindChild("FaceCry").gameObject.SetActive(true);
            m_Player.transform.FindChild("FaceCry").GetComponent<SpriteRenderer>().DOColor(Color.green,2f);
            LevelFinish(false, "虽然蜘蛛也是鸡肉味，嘎嘣脆，但是有毒啊，张有忌付出了他年轻的生命。", 2f);

        }
        else if (target == DengZiArea)
        {
            SoundManager.instance.PlaySound("sfx/Sound/L000002/踏上木凳子");
            // The failure is registered at once; the red tint starts only after the rope finishes
            // its 0.5 s move.
            Rope.transform.DOLocalMoveY(3.61f, 0.5f).OnComplete(()=> {
                m_Player.transform.FindChild("FaceCry").gameObject.SetActive(true);
                m_Player.transform.FindChild("FaceCry").GetComponent<SpriteRenderer>().DOColor(Color.red, 2f);
                
                    });
            LevelFinish(false, "该人设只要看到板凳，就会触发上吊而死！", 2f);

        }
        else if (target == m_Book)//技能书籍
        {
            SoundManager.instance.PlaySound("sfx/Sound/L000002/获得纸张");

        }
        else if (target == m_Mouse)
        {
            SoundManager.instance.PlaySound("sfx/Sound/L000002/老鼠叫");
        }
        else if (target == m_BrokenWall)//破碎的墙壁
        {
            ToolTip.Instance.ShowToolTip("T002007", UITPTYPE.TALK, m_BrokenWall, "这是一个破碎不堪的墙壁，仿佛可以打碎。");
        }





    }

    IEnumerator RightDoorClick()
    {
        SoundManager.instance.PlaySound("sfx/Sound/L000002/推石门");
        if (costHp == 10)
        {
            ToolTip.Instance.ShowToolTip("T002008", UITPTYPE.TALK, m_Player, "嘿哈！");
        }
        else
        {
            ToolTip.Instance.ShowToolTip("T002009", UITPTYPE.TALK, m_Player, "嘿嘿哈哈！");
        }

        yield return new WaitForSeconds(0.2f);
        m_isRightDoorShaking = false;

        // The hp is clamped so it never shows below zero, which also lets the == 0 check below hit
        // exactly. Example: with 30 left and the book used, one push leaves 10, the next gives −10
        // clamped to 0 and fails the level.
        hpBar.hpData.hp -= costHp;
        if (hpBar.hpData.hp <= 0)
        {
            hpBar.hpData.hp = 0;
        }
        hpBar.UpdateView();

        if (hpBar.hpData.hp == 0)
        {
            m_Player.transform.FindChild("FaceCry").gameObject.SetActive(true);
            LevelFinish(false, "张有忌用尽了身上最后一滴的内力也无法打开石门，体力不支，重重地摔倒在了地上。", 1f);

        }



    }



    public override bool OnItemDragEnded(List<GameObject> colliderList, GameObject dragTarget)
    {
        bool value = false;
        // Only B002001 dropped on the player counts; the sound, the Book child and the higher cost
        // follow, and true is returned.
        if (colliderList.Contains(m_Player) && dragTarget.GetComponent<UIDragItem>().itemVO.itemId == "B002001")
        {

            SoundManager.instance.PlaySound("sfx/Sound/L000002/使用技能书");

            m_Player.transform.FindChild("Book").gameObject.SetActive(true);

            value = true;

            costHp = 20;

            ToolTip.Instance.ShowToolTip("T002010", UITPTYPE.TALK, m_Player, "乾坤大挪移？？？哈哈哈！！！这下可以出去了。");
        }

        return value;
    }


    public override void LevelFinish(bool value, string content = "", float delay = 1.5f)
    {
        // The base class receives only the result flag; content and delay are passed on to
        // OnLevelFinish for the delayed result window.
        base.LevelFinish(value);
        StartCoroutine(OnLevelFinish(value,content,delay));

    }

    IEnumerator OnLevelFinish(bool value,string content= "", float delay = 1.5f)
    {
        yield return new WaitForSeconds(delay);
        ShowResultWindow(value,content);
    }

    


}
