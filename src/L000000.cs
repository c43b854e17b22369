/*
 * Runs a level in which a guide panel fades in, the player then picks up item B000001 by clicking
 * its scene object, and dragging that item onto the player's zjdj child swaps it for zjdmj and
 * starts a timed slingshot sequence that ends the level as a success. Two flags carry the state:
 * m_StartToTry allows item pickup once the guide is dismissed, and m_DoWearMj blocks a second drop
 * and lets XSDHit take the winning branch. LevelFinish reports the result to the base class at
 * once and opens the result window after a delay.
 */
using System;
using System.Collections;
using UnityEngine;
using DG.Tweening;
using System.Collections.Generic;

public class L000000 : BaseLogic
{
    public NewGuide newGuide;

    private GameObject m_Player;
    private GameObject m_Xsd;

    private GameObject m_Mj;

    private bool m_DoWearMj;

    private bool m_StartToTry;

    private float m_time;
    private int m_speedtime = 1;

    private void Start()
    {
        Init();
        //赋值引导界面
        newGuide = GameManager.instance.Instantiate((GameObject)Resources.Load("UI/Level/NewGuide/NewGuidePanel"), mainUI.transform, true).GetComponent<NewGuide>();
        // The handler is subscribed before the fade coroutine starts, so the button works as soon
        // as the panel shows; StartTry is the only place that sets m_StartToTry.
        newGuide.onBtnClickEvent += StartTry;
        StartCoroutine(NewGuideAnim());

        m_Player = CreateTriggerObject("Player", true, null);
        m_Xsd = CreateTriggerObject("Xsd", false, null);
        m_Mj = CreateTriggerObject("mj", true, null);

        Transform bg = CreateTriggerObject("Bg", false, null).transform;
        //获取背景图片资源并加载
        Sprite[] bgSpriteArr = Resources.LoadAll<Sprite>("Level/Common/Texture/Bg_" + levelData.id);
        DrawTiledTexture(bgSpriteArr, bg, false);
    }

    protected override void OnPointerClick(GameObject target)
    {
        base.OnPointerClick(target);

        // Clicks on the item are ignored until StartTry's fade-out has completed.
        if (target == m_Mj && m_StartToTry)
        {
            OnItemClickCallback(new ItemVO(levelData.allItemDic["B000001"], 1), m_Mj);
        }
    }

    public override bool OnItemDragEnded(List<GameObject> colliderList, GameObject dragTarget)
    {
        bool value = false;

        // The drop counts only when the colliders include the player's zjdj child, the dragged
        // item is B000001 and the item has not been used yet; otherwise false is returned and
        // nothing changes.
        if (colliderList.Contains(m_Player.transform.FindChild("zjdj").gameObject) && dragTarget.GetComponent<UIDragItem>().itemVO.itemId == "B000001" && !m_DoWearMj)
        {
            SoundManager.instance.PlaySound("sfx/Sound/L000000/捡起以及使用大的盾牌");

            m_Player.transform.FindChild("zjdj").gameObject.SetActive(false);
            m_Player.transform.FindChild("zjdmj").gameObject.SetActive(true);

            m_DoWearMj = true;

            value = true;

            StartCoroutine(XSDHit());

        }

        return value;
    }

    public override void LevelFinish(bool value, string content = "", float delay = 1.5f)
    {
        // The base class receives only the result flag; content and delay go to OnLevelFinish,
        // which opens the result window after delay seconds (1.5 by default).
        base.LevelFinish(value);
        StartCoroutine(OnLevelFinish(value, content, delay));
    }

    IEnumerator OnLevelFinish(bool value, string content = "", float delay = 1.5f)
    {
        yield return new WaitForSeconds(delay);
        ShowResultWindow(value, content);
    }


    IEnumerator NewGuideAnim()
    {
        yield return new WaitForSeconds(1.5f);
        newGuide.GetComponent<CanvasGroup>().DOFade(1, 1.5f);

    }

    void StartTry(GameObject go)
    {
        newGuide.GetComponent<CanvasGroup>().DOFade(0, 0.5f).OnComplete(() =>
        {
            newGuide.gameObject.SetActive(false);
            m_StartToTry = true;
        });
    }

    /// <summary>
    /// Timeline: sound, a 1 s wait, the slingshot sprite swap, jd tweened over 0.6 s, then a 0.7 s
    /// wait so the tween has finished before jd is hidden.
    /// </summary>
    IEnumerator XSDHit()
    {

        SoundManager.instance.PlaySound("sfx/Sound/L000000/拉弹弓音效");
        yield return new WaitForSeconds(1);
        m_Xsd.transform.FindChild("xsd1").gameObject.SetActive(false);
        m_Xsd.transform.FindChild("xsd2").gameObject.SetActive(true);

        m_Xsd.transform.FindChild("jd").transform.DOLocalMove(new Vector3(-6.41f, 1.11f, -3), 0.6f);

        SoundManager.instance.PlaySound("sfx/Sound/L000000/发射音效");
        yield return new WaitForSeconds(0.7f);

        m_Xsd.transform.FindChild("jd").gameObject.SetActive(false);

        if (m_DoWearMj)
        {
            m_Xsd.transform.FindChild("xsd2").gameObject.SetActive(false);
            m_Xsd.transform.FindChild("xsdsb").gameObject.SetActive(true);

            m_Player.transform.FindChild("jdkl").gameObject.SetActive(true);

            SoundManager.instance.PlaySound("sfx/Sound/L000000/鸡蛋命中或不命中音效");

            LevelFinish(true, "及时拾取窨井盖，挡住了鸡蛋！。", 1.5f);
        }
    }


    void Update()
    {
    }
}
