/*
 * Lets the player pick a payment channel and confirm. Start looks up its buttons and price label
 * by child path and routes every button to OnBtnClick. The channel buttons store a channel string,
 * and UpdateBtnState greys out the selected one. The buy button passes the stored channel to
 * onBuyClickEvent. rechargeData must be set before Start runs, because Start reads its price.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 收银台
/// </summary>
public class CashierWindow : NormalWindow
{
    public delegate void OnBuyClickDelegate(string btnName);

    private const string PATH = "UI/Recharge/Cashier/";
    private const string NAME = "CashierWindow";
    public static string PB_PATH = "UI/Recharge/Cashier/CashierWindow";

    private Button WxBtn;
    private Button AliBtn;
    private Button QQBtn;
    private Button BuyBtn;

    private Text PriceLb;

    /// <summary>
    /// CashierWindowMediator assigns this right after opening the window, which is before Unity
    /// calls Start.
    /// </summary>
    public RechargeData rechargeData;

    //支付渠道，默认微信
    private string rechargeChannel = "wechat";

    public CashierWindow() : base()
    {
    }

    public event OnBuyClickDelegate onBuyClickEvent;

    void Start()
    {
        base.Init();

        PriceLb = this.transform.Find("PriceBg/PriceLb").GetComponent<Text>();

        WxBtn = this.transform.Find("WxBtn").GetComponent<Button>();
        AliBtn = this.transform.Find("AliBtn").GetComponent<Button>();
        QQBtn = this.transform.Find("QQBtn").GetComponent<Button>();
        BuyBtn = this.transform.Find("BuyBtn").GetComponent<Button>();
        WxBtn.onClick.AddListener(() => OnBtnClick(WxBtn));
        AliBtn.onClick.AddListener(() => OnBtnClick(AliBtn));
        QQBtn.onClick.AddListener(() => OnBtnClick(QQBtn));
        BuyBtn.onClick.AddListener(() => OnBtnClick(BuyBtn));

        UpdateBtnState();
        PriceLb.text = "支付  " + rechargeData.price + "元";
    }

    public void UpdateBtnState()
    {
        // A button is disabled only while its channel is selected, so the three act like radio
        // buttons. For example, after AliBtn is clicked only AliBtn is non-interactable.
        WxBtn.interactable = rechargeChannel != "wechat";
        AliBtn.interactable = rechargeChannel != "alipay";
        QQBtn.interactable = rechargeChannel != "4000000001";
    }

    public void OnBtnClick(Button btn)
    {
        if (btn == WxBtn)
        {
            rechargeChannel = "wechat";
        }
        else if (btn == AliBtn)
        {
            rechargeChannel = "alipay";
        }
        else if (btn == QQBtn)
        {
            rechargeChannel = "4000000001";
        }
        else if (btn == BuyBtn)
        {
            // Buying does not change the channel, so the refresh below leaves the buttons as they
            // were.
            if (onBuyClickEvent != null) {
                onBuyClickEvent(rechargeChannel);
            }
        }
        UpdateBtnState();
    }
}
