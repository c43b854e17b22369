/*
 * Shows the expert-guide offer. On Start it loads the first GaoShou-type recharge entry, fills two
 * amount labels with its give and firstGive values plus a price line, and forwards the entry to
 * onBuyClickEvent subscribers on a buy click.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 高手秘笈
/// </summary>
public class GaoShouWindow : NormalWindow
{
    public delegate void OnBuyClickDelegate(RechargeData rechargeData);

    private const string PATH = "UI/Window/GaoShou/";
    private const string NAME = "GaoShouWindow";
    public static string PB_PATH = "UI/Window/GaoShou/GaoShouWindow";

    public Button BuyBtn;

    //充值数据
    private RechargeData rechargeData;

    public GaoShouWindow() : base()
    {
    }

    public event OnBuyClickDelegate onBuyClickEvent;

    void Start()
    {
        base.Init();

        // The click reads rechargeData when it happens, so it sees the entry loaded a few lines
        // below.
        BuyBtn.onClick.AddListener(() =>
        {
            if (onBuyClickEvent != null) onBuyClickEvent(rechargeData);
        });

        rechargeData = RechargeConfig.instance.GetRechargeByType(RechargeType.GaoShou)[0];

        // The price line shows rechargeData.price; both amount labels stay blank if the matching
        // child path is absent from the prefab.
        gameObject.transform.FindChild("DescLb1").GetComponent<Text>().text = "只需" + rechargeData.price + "元立即获得";
        gameObject.transform.FindChild("JinBiPanel1/NumLb").GetComponent<Text>().text = rechargeData.give + "";
        gameObject.transform.FindChild("JinBiPanel2/NumLb").GetComponent<Text>().text = rechargeData.firstGive + "";
    }
}
