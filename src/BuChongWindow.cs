/*
 * Shows the gold top-up offer. On Start it takes the first configured recharge entry of the
 * BuChong type, writes its price and give amount into child labels, and passes that entry to
 * onBuyClickEvent subscribers when the buy button is pressed.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 金币补充界面
/// </summary>
public class BuChongWindow : NormalWindow
{
    public delegate void OnBuyClickDelegate(RechargeData rechargeData);

    private const string PATH = "UI/Window/BuChong/";
    private const string NAME = "BuChongWindow";
    public static string PB_PATH = "UI/Window/BuChong/BuChongWindow";

    public Button BuyBtn;

    //充值数据
    private RechargeData rechargeData;

    public BuChongWindow() : base()
    {
    }

    public event OnBuyClickDelegate onBuyClickEvent;

    void Start()
    {
        base.Init();

        // Indexing [0] needs at least one BuChong entry in the config, because an empty list
        // throws here.
        rechargeData = RechargeConfig.instance.GetRechargeByType(RechargeType.BuChong)[0];

        BuyBtn.onClick.AddListener(() =>
       {
           if (onBuyClickEvent != null) onBuyClickEvent(rechargeData);
       });

        gameObject.transform.FindChild("DescLb1").GetComponent<Text>().text = "只需" + rechargeData.price + "元立即获得";
        gameObject.transform.FindChild("JinBiPanel1/NumLb").GetComponent<Text>().text = rechargeData.give + "";
    }
}
