/*
 * Drives the chapter screen. It splits the level list into pages of six and builds, for each page,
 * a page object of level buttons plus a matching indicator point, then scrolls between pages
 * either instantly or with a tween. CurrentPage, LevelPageDict and the named Point_n objects must
 * stay in step, because the arrows and indicators are refreshed from them after every move. Level
 * clicks open an info window whose start event is passed on as onLevelChooseEvent. The other
 * buttons share one handler that ends by raising onBtnClickEvent. A countdown from the SDK sets
 * the video button's state, and that state decides what OpenADWindow does.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using System;
using DG.Tweening;

public class ChapterView : MonoBehaviour
{

    public delegate void OnLevelChooseDelegate(LevelVO levelVO);
    public event OnLevelChooseDelegate onLevelChooseEvent;

    public delegate void OnAdSuccessShownDelegate();
    public event OnAdSuccessShownDelegate onAdSuccessShownEvent;

    public delegate void OnBtnClickDelegate(string btnName);
    public event OnBtnClickDelegate onBtnClickEvent;

    /// <summary>
    /// Must be assigned before Start, which splits it into pages in list order. The page lookups in
    /// UpdatePage*ToView use levelData.index instead, so the two agree when the list is sorted by
    /// an index that starts at 1.
    /// </summary>
    public List<LevelVO> levelVOList;

    public LevelVO guideLevelVO;

    Transform scrollViewContent;

    private LevelInfoWindow levelInfoWindow;

    /// <summary>
    /// Zero-based number of the page currently shown; it is assigned only in MoveNext.
    /// </summary>
    private int CurrentPage;
    private int pageNum;
    /// <summary>
    /// Maps a zero-based page number to the levels on that page, at most six per page.
    /// </summary>
    public Dictionary<int, List<LevelVO>> LevelPageDict = new Dictionary<int, List<LevelVO>>();
    /// <summary>
    /// Kept as a float so that the level count divided by it in Start is not truncated before
    /// CeilToInt.
    /// </summary>
    private float pageChildNum = 6f;
    private Transform PagePoint;

    private Button DianZiBtn;
    private Button HelpBtn;
    private Button JinBiBtn;
    private Button GaoShouBtn;
    private Button PageMoveLeftBtn;
    private Button PageMoveRightBtn;
    private Button ShenMiBtn;
    private Button JsjsBtn;
    private Button XsjcBtn;

    private Text MoneyLb;

    /// <summary>
    /// Read once in Start to fill the label; later changes go through UpdateMoneyView.
    /// </summary>
    public int money;

    public GaoShouWindow gaoShouWindow;
    public HelpWindow helpWindow;

    /// <summary>
    /// Read once in Start to show or hide the GaoShou and help buttons; after that, ShowGaoShou and
    /// ShowGongLue do it.
    /// </summary>
    public bool isGaoShouCanRecharge = true;
    public bool isGongLueCanRecharge = true;

    void Start()
    {
        scrollViewContent = transform.FindChild("ScrollView/Viewport/Content");

        PageMoveLeftBtn = transform.FindChild("LBtn").GetComponent<Button>();
        PageMoveRightBtn = transform.FindChild("Rbtn").GetComponent<Button>();
        PagePoint = transform.FindChild("PagePoint");

        PageMoveLeftBtn.gameObject.SetActive(false);


        float levelCount = levelVOList.Count;
        // Example: 14 levels give CeilToInt(14 / 6) = 3 pages, and the grid's constraint count is
        // set to that page count.
        pageNum = Mathf.CeilToInt(levelCount / pageChildNum);
        scrollViewContent.GetComponent<GridLayoutGroup>().constraintCount = pageNum;

        SoundManager.instance.PlayBGM("sfx/Music/bgm1", true);


        int pageIndex = 0;
        List<LevelVO> levelVOListTemp = new List<LevelVO>();
        for (int i = 1; i <= levelCount; i++)
        {
            levelVOListTemp.Add(levelVOList[i - 1]);
            // A page closes after every sixth level. With 14 levels, pages 0 and 1 get six each,
            // and the remaining two are added as page 2 after the loop.
            if (i % pageChildNum == 0)
            {
                LevelPageDict.Add(pageIndex, levelVOListTemp);
                levelVOListTemp = new List<LevelVO>();
                pageIndex++;
            }
        }
        if (levelVOListTemp.Count > 0)
        {
            LevelPageDict.Add(pageIndex, levelVOListTemp);
        }

        for (int j = 0; j < LevelPageDict.Count; j++)
        {
            GameObject page = GameManager.instance.Instantiate(Resources.Load<GameObject>("UI/Chapter/Page"), scrollViewContent, true);
            // Page and point names use j + 1, and these are the names UpdatePagePoint looks up.
            page.name = "Page_" + (j + 1);
            for (int k = 0; k < LevelPageDict[j].Count; k++)
            {
                ChapterLevel chapterLevel = GameManager.instance.Instantiate(Resources.Load<GameObject>("UI/Chapter/ChapterLevel"), page.transform, true).GetComponent<ChapterLevel>();
                chapterLevel.levelVO = LevelPageDict[j][k];
                chapterLevel.onLevelClickEvent += OnLevelClickEvent;
            }
            GameObject point = GameManager.instance.Instantiate(Resources.Load<GameObject>("UI/Chapter/Point"), PagePoint, true);
            point.name = "Point_" + (j + 1);
        }
        UpdatePagePoint();
        //进入关卡 判断该进入哪一页
        UpdatePageStaticToView("L000001");

        JinBiBtn = transform.FindChild("JinBiBtn").GetComponent<Button>();
        DianZiBtn = transform.FindChild("DianZiBtn").GetComponent<Button>();
        HelpBtn = transform.FindChild("HelpBtn").GetComponent<Button>();
        MoneyLb = transform.FindChild("JinBiBtn/MoneyLb").GetComponent<Text>();

        GaoShouBtn = transform.FindChild("GaoShouBtn").GetComponent<Button>();

        ShenMiBtn = transform.FindChild("ShenMiBtn").GetComponent<Button>();
        JsjsBtn = transform.FindChild("JsjsBtn").GetComponent<Button>();
        XsjcBtn = transform.FindChild("XsjcBtn").GetComponent<Button>();

        JinBiBtn.onClick.AddListener(() =>
        {
            OnBtnClickHandler(JinBiBtn);
        });
        DianZiBtn.onClick.AddListener(() =>
        {
            OnBtnClickHandler(DianZiBtn);
        });
        HelpBtn.onClick.AddListener(() =>
        {
            OnBtnClickHandler(HelpBtn);
        });
        GaoShouBtn.onClick.AddListener(() =>
        {
            OnBtnClickHandler(GaoShouBtn);
        });
        ShenMiBtn.onClick.AddListener(() =>
        {
            OnBtnClickHandler(ShenMiBtn);
        });
        JsjsBtn.onClick.AddListener(() =>
        {
            OnBtnClickHandler(JsjsBtn);
        });
        XsjcBtn.onClick.AddListener(() =>
        {
            OnBtnClickHandler(XsjcBtn);
        });
        PageMoveLeftBtn.onClick.AddListener(() =>
        {
            OnBtnClickHandler(PageMoveLeftBtn);
        });
        PageMoveRightBtn.onClick.AddListener(() =>
        {
            OnBtnClickHandler(PageMoveRightBtn);
        });

        UpdateMoneyView(this.money);

        ShowGaoShou(isGaoShouCanRecharge);
        ShowGongLue(isGongLueCanRecharge);

        SDKManager.instance.ShowVersionView();

        SDKManager.instance.onCountdownEvent += SDKManager_instance_onCountdownEvent;
        // Calling the handler once with the current countdown sets the button state at once,
        // without waiting for the first event.
        this.SDKManager_instance_onCountdownEvent(SDKManager.instance.countdown);
    }

    /// <summary>
    /// While counting, the label shows the remaining seconds and the state is wait. At exactly zero
    /// the label is cleared and the state becomes normal or no_fill, depending on whether a reward
    /// video is ready. OpenADWindow checks this state.
    /// </summary>
    void SDKManager_instance_onCountdownEvent(float seconds)
    {
        ShenMiBtn.GetComponent<ShenMiButton>().SetText(seconds + "s");
        if (seconds == 0)
        {
            ShenMiBtn.GetComponent<ShenMiButton>().SetText(string.Empty);
            if (SDKManager.instance.IsRewardVideoReady())
            {
                ShenMiBtn.GetComponent<ShenMiButton>().SetState("normal");
            }
            else
            {
                ShenMiBtn.GetComponent<ShenMiButton>().SetState("no_fill");
            }
        }
        else
        {
            ShenMiBtn.GetComponent<ShenMiButton>().SetState("wait");
        }
    }

    public void ShowGaoShou(bool value)
    {
        GaoShouBtn.gameObject.SetActive(value);
    }

    public void ShowGongLue(bool value)
    {
        HelpBtn.gameObject.SetActive(value);
    }

    public void UpdateMoneyView(int money)
    {
        MoneyLb.text = money + "";
    }

    public void UpdatePageMoveToView(string levelVOId)
    {
        int p = 0;
        foreach(LevelVO levelVO in this.levelVOList) {
            if (levelVO.id == levelVOId)
            {
                // Indices start at 1, so index 6 is on page 0 and index 7 on page 1. If no id matches, p stays 0.
                p = Mathf.FloorToInt((levelVO.levelData.index - 1) / pageChildNum);
            }
        }

        // The range check ignores any page number outside the pages that were built.
        if (p >= 0 && p < this.LevelPageDict.Count)
        {
            if (p == this.CurrentPage)
            {
                return;
            }
            // Passes the signed page distance, so a jump across several pages is tweened as a
            // single move.
            MoveNext(p - this.CurrentPage, ChapterView.PageShowType.Move);
        }
    }

    public ChapterView()
    {
    }

    /// <summary>
    /// Uses the same lookup as UpdatePageMoveToView but jumps without animation; Start uses it to
    /// open on the page that holds level L000001.
    /// </summary>
    public void UpdatePageStaticToView(string levelVOId)
    {
        int p = 0;
        foreach(LevelVO levelVO in this.levelVOList) {
            if (levelVO.id == levelVOId)
            {
                p = Mathf.FloorToInt((levelVO.levelData.index - 1) / pageChildNum);
            }
        }

        if (p >= 0 && p < this.LevelPageDict.Count)
        {
            if (p == this.CurrentPage)
            {
                return;
            }
            MoveNext(p - this.CurrentPage, ChapterView.PageShowType.Static);
        }

        UpdateArrowBtn();
    }

    /// <summary>
    /// True while a page tween runs; the arrow buttons ignore clicks until the tween's OnComplete
    /// clears it.
    /// </summary>
    private bool isTweening = false;
    /// <summary>
    /// go is a signed page count, and each page forward moves the content 1500 units left. The edge
    /// checks only stop single steps past the first or last page, so callers must range-check
    /// larger jumps, as the UpdatePage*ToView methods do.
    /// </summary>
    public void MoveNext(int go, PageShowType showType)
    {
        if (CurrentPage == 0 && go == -1)
        {
            return;
        }
        if (CurrentPage == LevelPageDict.Count - 1 && go == 1)
        {
            return;
        }
        Vector2 pos = scrollViewContent.GetComponent<RectTransform>().anchoredPosition;
        if (showType == PageShowType.Move)
        {
            this.isTweening = true;
            // Tweens over 0.5 seconds, but CurrentPage, the arrows and the points below update
            // immediately rather than when the tween ends.
            scrollViewContent.GetComponent<RectTransform>().DOAnchorPosX(pos.x - 1500 * go, 0.5f, false).OnComplete(() => { this.isTweening = false; });
        }
        else if (showType == PageShowType.Static)
        {
            scrollViewContent.GetComponent<RectTransform>().anchoredPosition = new Vector2(pos.x - 1500 * go, 0.5f);
        }
        this.CurrentPage = this.CurrentPage + go;
        UpdateArrowBtn();
        UpdatePagePoint();
    }

    private void UpdateArrowBtn()
    {
        // Each edge hides its own arrow and shows the other, unless a single page is both edges.
        if (CurrentPage == 0)
        {
            PageMoveLeftBtn.gameObject.SetActive(false);
            PageMoveRightBtn.gameObject.SetActive(LevelPageDict.Count > 1);
        }
        else if (CurrentPage == LevelPageDict.Count - 1)
        {
            PageMoveRightBtn.gameObject.SetActive(false);
            PageMoveLeftBtn.gameObject.SetActive(true);
        }
        else
        {
            PageMoveLeftBtn.gameObject.SetActive(true);
            PageMoveRightBtn.gameObject.SetActive(true);
        }

    }

    /// <summary>
    /// Turns on the On child of the Point_n that matches CurrentPage and turns off the rest,
    /// relying on the names given in Start.
    /// </summary>
    private void UpdatePagePoint()
    {
        for (int i = 0; i < LevelPageDict.Count; i++)
        {
            if (i == CurrentPage)
            {
                PagePoint.transform.FindChild("Point_" + (i + 1) + "/On").gameObject.SetActive(true);
            }
            else
            {
                PagePoint.transform.FindChild("Point_" + (i + 1) + "/On").gameObject.SetActive(false);
            }
        }
    }

    public enum PageShowType
    {
        Static,
        Move,
    }

    private void OnLevelClickEvent(LevelVO levelVO)
    {
        OpenLevelInfoWindow(levelVO);
    }

    public void OpenLevelInfoWindow(LevelVO levelVO)
    {
        // Every click creates a new window; the field keeps only the latest one so OnDestroy can
        // dispose it.
        levelInfoWindow = GameManager.instance.Instantiate(Resources.Load<GameObject>("UI/Chapter/LevelInfoWindow"), null, true).GetComponent<LevelInfoWindow>();
        levelInfoWindow.useTween = false;
        levelInfoWindow.levelVO = levelVO;
        levelInfoWindow.onStartGameEvent += OnStartGameEvent;
    }

    private void OnStartGameEvent(LevelVO levelVO)
    {
        onLevelChooseEvent(levelVO);
    }

    private void OnBtnClickHandler(Button btn)
    {
        Debug.Log(btn.name);

        // Refreshes the video button state first, so OpenADWindow reads the current countdown.
        SDKManager_instance_onCountdownEvent(SDKManager.instance.countdown);
        if (btn == DianZiBtn)
        {
            GameManager.instance.Instantiate(Resources.Load<GameObject>("UI/Window/DianZi/DianZiWindow"), null, true);

        }
        else if (btn == PageMoveLeftBtn)
        {
            if (!this.isTweening)
            {
                MoveNext(-1, PageShowType.Move);
            }
        }
        else if (btn == PageMoveRightBtn)
        {
            if (!this.isTweening)
            {
                MoveNext(1, PageShowType.Move);
            }
        }
        else if (btn == ShenMiBtn)
        {
            OpenADWindow();
        }

        // Raised for every button, including the arrows and the video button, after that button's
        // own handling.
        onBtnClickEvent(btn.name);
    }
    /// <summary>
    /// Acts on the video button's state: no_fill shows an alert, normal opens a ShenMiWindow set up
    /// for a video, and wait does nothing. The return value is null unless a window was opened.
    /// </summary>
    public ShenMiWindow OpenADWindow()
    {
        ShenMiWindow shenMiWindow = null;
        if (ShenMiBtn.GetComponent<ShenMiButton>().state == "no_fill")
        {
            AlertWindow.Open("小视频正在准备，供应商延迟，请稍后重试", null, null);
        }
        else if (ShenMiBtn.GetComponent<ShenMiButton>().state == "normal")
        {
            shenMiWindow = BaseWindow.Open<ShenMiWindow>(ShenMiWindow.PB_PATH);
            shenMiWindow.type = "Video";
            shenMiWindow.playType = "mfjb";
            // A successful ad is passed on as onAdSuccessShownEvent, and closing the window
            // refreshes the button state from the countdown.
            shenMiWindow.onAdSuccessShownEvent += delegate
            {
                onAdSuccessShownEvent();
            };
            shenMiWindow.onCloseBtnClickEvent += delegate
            {
                SDKManager_instance_onCountdownEvent(SDKManager.instance.countdown);
            };
        }

        return shenMiWindow;
    }

    void OnDestroy()
    {
        // Unsubscribing keeps the SDK singleton from calling into this destroyed view.
        SDKManager.instance.onCountdownEvent -= SDKManager_instance_onCountdownEvent;
        if (levelInfoWindow != null)
        {
            levelInfoWindow.Dispose();
        }
    }
}
