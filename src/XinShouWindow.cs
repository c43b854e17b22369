/*
 * A single-offer purchase window for the first XinShou recharge item. It shows the item's price in
 * the description and its give and firstGive amounts in two panels. The buy button raises
 * onBuyClickEvent with that item, and the window performs no purchase itself.
 */
using UnityEngine;
using UnityEngine.UI;

public class XinShouWindow : NormalWindow
{
    public static string PB_PATH = "UI/Window/XinShou/XinShouWindow";
    private const string PATH = "UI/Window/XinShou/";
    private const string NAME = "XinShouWindow";

    public Button BuyBtn;

    private RechargeData rechargeData;

    public delegate void OnBuyClickDelegate(RechargeData rechargeData);

    public event OnBuyClickDelegate onBuyClickEvent;

    // Use this for initialization
    void Start()
    {
        Init();

        // Takes index 0, so at least one XinShou entry must exist or Start throws.
        rechargeData = RechargeConfig.instance.GetRechargeByType(RechargeType.XinShou)[0];

        BuyBtn.onClick.AddListener(() => {
            if(this.onBuyClickEvent != null)
            {
                this.onBuyClickEvent(rechargeData);
            }
        });
        // The description text is built around the item's price, followed by the currency unit.
        gameObject.transform.FindChild("DescLb1").GetComponent<Text>().text = "只需" + rechargeData.price + "元立即获得";
        gameObject.transform.FindChild("JinBiPanel1/NumLb").GetComponent<Text>().text = rechargeData.give + string.Empty;
        gameObject.transform.FindChild("JinBiPanel2/NumLb").GetComponent<Text>().text = rechargeData.firstGive + string.Empty;

    }


}
