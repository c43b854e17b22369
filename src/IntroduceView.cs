/*
 * Drives the horizontally paged introduction. On start it plays background music, stretches itself
 * over its parent and chooses whether the Intro_7 page is shown. It then wires each page's NextBtn
 * to tween the content to the next preset X offset. It also wires the final page's StartGame
 * button to raise startGameEvent. ShowThankYou must be set before Start runs.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;

public class IntroduceView : MonoBehaviour
{
    public delegate void StartGameDelegate();
    public event StartGameDelegate startGameEvent;

    Button StartGameBtn;
    ScrollRect m_ScrollRect;
    Transform m_IntroContent;
    float[] m_planePosXArray;
    public bool ShowThankYou;
    private int offMaxSet = 1;
    void Start()
    {

        SoundManager.instance.PlayBGM("sfx/Music/bgm1", true);

        transform.GetComponent<RectTransform>().offsetMin = new Vector2 (0,0);
        transform.GetComponent<RectTransform>().offsetMax = new Vector2(0, 0);   
        m_ScrollRect = transform.FindChild("TopPanel").GetComponent<ScrollRect>();
        m_IntroContent = m_ScrollRect.transform.FindChild("ViewPanel").FindChild("Panel");
        // ShowThankYou keeps Intro_7 as the last page and gives Intro_6 a NextBtn. Otherwise
        // Intro_7 is hidden, Intro_6 gets the StartGame button, and one more trailing child is
        // left out of the loop below.
        if (ShowThankYou)
        {
            m_IntroContent.FindChild("Intro_7").gameObject.SetActive(true);
            m_IntroContent.FindChild("Intro_6").FindChild("StartGame").gameObject.SetActive(false);
            m_IntroContent.FindChild("Intro_6").FindChild("NextBtn").gameObject.SetActive(true);
            offMaxSet = 1;
        }

        else
        {
            m_IntroContent.FindChild("Intro_7").gameObject.SetActive(false);
            m_IntroContent.FindChild("Intro_6").FindChild("StartGame").gameObject.SetActive(true);
            m_IntroContent.FindChild("Intro_6").FindChild("NextBtn").gameObject.SetActive(false);
            offMaxSet = 2;
        }

        // Page offsets step by -1870 units; index k is the X position that shows page k.
        m_planePosXArray = new float[]{0,-1870,-3740,-5610,-7480,-9350,-11220};

        // For example, with seven children and offMaxSet 1, children 0 to 5 get NextBtn handlers;
        // with offMaxSet 2, children 0 to 4 do.
        for (var i = 0; i < m_IntroContent.transform.childCount - offMaxSet; i++)
        {
            // A copy of i is captured so each listener keeps its own index instead of the loop's
            // final value.
            var btnIndex = i;
            Button btn = m_IntroContent.transform.GetChild(i).FindChild("NextBtn").GetComponent<Button>();
            btn.onClick.AddListener(() =>
            {
                OnNextButtonClick(btnIndex + 1);
            });
        }

        // The StartGame button is looked up on the first child past the wired range, e.g. child 6
        // when offMaxSet is 1.
        StartGameBtn = m_IntroContent.transform.GetChild(m_IntroContent.transform.childCount - offMaxSet).FindChild("StartGame").GetComponent<Button>();
        StartGameBtn.onClick.AddListener(OnStartGameBtnClick);

    }


    void OnStartGameBtnClick()
    {
        startGameEvent();
    }

    void OnNextButtonClick(int value)
    {
        Debug.Log(value);
        // Button i tweens to offset i+1 over one second, e.g. the first page's button moves to
        // -1870.
        m_IntroContent.GetComponent<RectTransform>().DOAnchorPosX(m_planePosXArray[value], 1).SetEase(Ease.OutQuad);
    }


    void Update()
    {

    }
}
