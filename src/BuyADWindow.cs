/*
 * Shows the remove-ads offer. On Start it loads the first Jump-type recharge entry, shows its
 * price and firstGive amount, and hands that entry to onBuyClickEvent subscribers when the buy
 * button is clicked.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 去除广告界面
/// </summary>
public class BuyADWindow : NormalWindow
{
    public delegate void OnBuyClickDelegate(RechargeData rechargeData);

    private const string PATH = "UI/Window/BuyAD/";
    private const string NAME = "BuyADWindow";
    public static string PB_PATH = "UI/Window/BuyAD/BuyADWindow";

    public Button BuyBtn;

    //充值数据
    private RechargeData rechargeData;

    public BuyADWindow() : base()
    {
    }

    public event OnBuyClickDelegate onBuyClickEvent;

    void Start()
    {
        base.Init();

        // The lambda reads rechargeData when the click happens, so assigning the field on the next
        // step still gives subscribers the loaded entry.
        BuyBtn.onClick.AddListener(() =>
        {
            if (onBuyClickEvent != null) onBuyClickEvent(rechargeData);
        });

        rechargeData = RechargeConfig.instance.GetRechargeByType(RechargeType.Jump)[0];

        gameObject.transform.FindChild("DescLb1").GetComponent<Text>().text = "只需" + rechargeData.price + "元可永久<color=#ff0000ff>去除广告</color>";
        gameObject.transform.FindChild("JinBiPanel2/NumLb").GetComponent<Text>().text = rechargeData.firstGive + "";
    }
}
