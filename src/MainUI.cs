/*
 * Builds the main screen's HUD from a fixed child hierarchy and forwards every button press as a
 * single name-based event. Awake finds the bars, panels and buttons by name, hooks each button to
 * raise onBtnClickEvent, hides the optional buttons and the Advertisement object, lays everything
 * out, and subscribes to the GameManager resize and SDKManager countdown events. OnDestroy removes
 * those subscriptions. Start pushes the current countdown once so ShenMiBtn shows a value before
 * the first tick. ShowBuyBtn and UpdateMoneyView are driven from outside to reveal purchase
 * buttons and refresh the money label.
 */
using GameLib;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

/// <summary>
/// Expects TopBar/LeftPanel, TopBar/RightPanel, BottomBar/Advertisement, RightBar/ItemPanel and the
/// named buttons under them; a missing child makes Awake throw before anything is wired.
/// </summary>
public class MainUI : MonoBehaviour
{
    RectTransform m_topBar;
    RectTransform m_leftPanel;
    RectTransform m_rightPanel;
    RectTransform m_BottomBar;
    RectTransform m_ItemPanel;
    RectTransform m_RightBar;

    Button TiShiBtn;
    public Button HelpBtn;
    Button JinBiBtn;
    Button GaoShouBtn;
    public Button ShenMiBtn;
    public Button TiaoGuoBtn;
    Button SettingBtn;
    Button BuyADBtn;

	RectTransform Advertisement;

    /// <summary>
    /// Listeners get the clicked button's GameObject name, so renaming an object in the scene
    /// changes the string they must match.
    /// </summary>
    public delegate void OnBtnClickDelegate(string btnName);
    public event OnBtnClickDelegate onBtnClickEvent;

    void Awake()
    {
        m_topBar = this.gameObject.transform.FindChild("TopBar") as RectTransform;

        m_leftPanel = m_topBar.FindChild("LeftPanel") as RectTransform;

        m_rightPanel = m_topBar.FindChild("RightPanel") as RectTransform;

        m_BottomBar = this.gameObject.transform.FindChild("BottomBar") as RectTransform;

		Advertisement = m_BottomBar.FindChild ("Advertisement") as RectTransform;

		Advertisement.gameObject.SetActive (false);
        m_RightBar = this.gameObject.transform.FindChild("RightBar") as RectTransform;

        m_ItemPanel = m_RightBar.FindChild("ItemPanel") as RectTransform;
        JinBiBtn = m_leftPanel.FindChild("JinBiBtn").GetComponent<Button>();
        TiaoGuoBtn = m_leftPanel.FindChild("TiaoGuoBtn").GetComponent<Button>();
        TiShiBtn = m_leftPanel.FindChild("TiShiBtn").GetComponent<Button>();
        GaoShouBtn = m_rightPanel.FindChild("GaoShouBtn").GetComponent<Button>();
        ShenMiBtn = m_rightPanel.FindChild("ShenMiBtn").GetComponent<Button>();
        SettingBtn = m_RightBar.FindChild("SettingBtn").GetComponent<Button>();
        HelpBtn = m_rightPanel.FindChild("HelpBtn").GetComponent<Button>();
        BuyADBtn = m_rightPanel.FindChild("BuyADBtn").GetComponent<Button>();


        // Each lambda reads the field's name at click time and raises the event directly, so a
        // listener should be attached before the first click.
        JinBiBtn.onClick.AddListener(() =>
        {
            onBtnClickEvent(JinBiBtn.name);
        });

        TiaoGuoBtn.onClick.AddListener(() =>
        {
            onBtnClickEvent(TiaoGuoBtn.name);
        });

        TiShiBtn.onClick.AddListener(() =>
        {
            onBtnClickEvent(TiShiBtn.name);
        });

        GaoShouBtn.onClick.AddListener(() =>
        {
            onBtnClickEvent(GaoShouBtn.name);
        });

        ShenMiBtn.onClick.AddListener(() =>
        {
            onBtnClickEvent(ShenMiBtn.name);
        });

        SettingBtn.onClick.AddListener(() =>
        {
            onBtnClickEvent(SettingBtn.name);
        });
        HelpBtn.onClick.AddListener(() =>
        {
            onBtnClickEvent(HelpBtn.name);
        });
        BuyADBtn.onClick.AddListener(() =>
        {
            onBtnClickEvent(BuyADBtn.name);
        });
        // These three start hidden and are only revealed through ShowBuyBtn.
        GaoShouBtn.gameObject.SetActive(false);
        BuyADBtn.gameObject.SetActive(false);
        HelpBtn.gameObject.SetActive(false);
        // Runs after every rect above is found, because OnReSize positions all of them.
        OnReSize();
        // Subscribing in Awake requires both GameManager.instance and SDKManager.instance to exist
        // already.
        GameManager.instance.onReSizeEvent += GameManager_instance_onReSizeEvent;
        SDKManager.instance.onCountdownEvent += SDKManager_instance_onCountdownEvent;
    }
    void Start()
    {

        SDKManager_instance_onCountdownEvent(SDKManager.instance.countdown);
    }

    /// <summary>
    /// Public so it can also be called directly, as Start does, besides being the countdown
    /// handler; ShenMiBtn must carry a ShenMiButton component.
    /// </summary>
    public void SDKManager_instance_onCountdownEvent(float seconds)
    {
        if (ShenMiBtn != null)
        {
            ShenMiBtn.GetComponent<ShenMiButton>().UpdateView(seconds);
        }
    }

    void GameManager_instance_onReSizeEvent()
    {
        OnReSize();
    }

    public void UpdateMoneyView(int money)
    {
        // money + string.Empty turns the int into its decimal text; the MoneyLb child is looked up
        // again on every call.
        JinBiBtn.transform.FindChild("MoneyLb").GetComponent<Text>().text = money + string.Empty;

    }
    public RectTransform topBar
    {
        get
        {
            return m_topBar;
        }
    }

    public RectTransform bottomBar
    {
        get
        {
            return m_BottomBar;
        }
    }

    public RectTransform itemPanel
    {
        get
        {
            return m_ItemPanel;
        }
    }

    /// <summary>
    /// GaoShou toggles GaoShouBtn, GongLue toggles HelpBtn and Jump toggles BuyADBtn together with
    /// the SDK banner; any other type does nothing.
    /// </summary>
    public void ShowBuyBtn(RechargeData rechargeData, bool value)
    {
        switch (rechargeData.type)
        {
            case (int)RechargeType.GaoShou:
                GaoShouBtn.gameObject.SetActive(value);
                break;
            case (int)RechargeType.GongLue:
                HelpBtn.gameObject.SetActive(value);
                break;
            case (int)RechargeType.Jump:
                BuyADBtn.gameObject.SetActive(value);
				// The Advertisement object is hidden whether value is true or false; only the SDK
				// banner follows value.
				Advertisement.gameObject.SetActive (false);
				if(value){
					SDKManager.instance.ShowBannerView ();
				}else{
					SDKManager.instance.HideBannerView();
				}
                break;
        }
    }

    /// <summary>
    /// Pins each bar to a screen edge using the DisplayManager extents. For example, with cy 360
    /// and a top bar 100 tall, y is 310, so the bar's upper edge lands on cy when its pivot is
    /// centred.
    /// </summary>
    public void OnReSize()
    {
        m_topBar.localPosition = new Vector2(0, DisplayManager.cy - (m_topBar.sizeDelta.y / 2));

        m_leftPanel.localPosition = new Vector2(-DisplayManager.cx + (m_leftPanel.sizeDelta.x / 2), 0);

        m_rightPanel.localPosition = new Vector2(DisplayManager.cx - (m_rightPanel.sizeDelta.x / 2), 0);

        m_BottomBar.localPosition = new Vector2(0, -DisplayManager.cy + (m_BottomBar.sizeDelta.y / 2));

        // With right 1280 and a bar 100 wide, x is 640 - 50 + 2 = 592.
        m_RightBar.localPosition = new Vector2((DisplayManager.right / 2) - (m_RightBar.sizeDelta.x / 2) + 2, 0);

        m_ItemPanel.localPosition = new Vector2(0, DisplayManager.cy - (m_ItemPanel.sizeDelta.y / 2) - 150);

        // Sits 65 below the item panel's lower edge. With cy 360 and a panel 200 tall, the panel's
        // centre is at 110 and its lower edge at 10, while this y is 360 - 200 - 215 = -55.
        SettingBtn.transform.localPosition = new Vector2(0, DisplayManager.cy - (m_ItemPanel.sizeDelta.y) - 150 - 65);


    }

    /// <summary>
    /// The SDK and GameManager resize handlers are removed, so neither calls a destroyed MainUI.
    /// </summary>
    void OnDestroy()
    {
        SDKManager.instance.onCountdownEvent -= SDKManager_instance_onCountdownEvent;
        GameManager.instance.onReSizeEvent -= GameManager_instance_onReSizeEvent;
    }
}
