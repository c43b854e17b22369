/*
 * Offers the full-walkthrough purchase. Start loads the first GongLue-type recharge entry and
 * builds a description from its price, the configured failure count that unlocks the walkthrough
 * for free, and the player's saved failure count. A buy click hands the entry to onBuyClickEvent
 * subscribers.
 */
using PureMVC.Patterns;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 帮助
/// </summary>
public class HelpWindow : NormalWindow
{
    public delegate void OnBuyClickDelegate(RechargeData rechargeData);

    private const string PATH = "UI/Window/Help/";
    private const string NAME = "HelpWindow";
    public static string PB_PATH = "UI/Window/Help/HelpWindow";

    public Button BuyBtn;

    //充值数据
    private RechargeData rechargeData;

    public HelpWindow() : base()
    {
    }

    public event OnBuyClickDelegate onBuyClickEvent;

    void Start() 
    {
        base.Init();

        BuyBtn.onClick.AddListener(() =>
        {
            if (onBuyClickEvent != null) onBuyClickEvent(rechargeData);
        });

        rechargeData = RechargeConfig.instance.GetRechargeByType(RechargeType.GongLue)[0];

        // This reads the saved failure count through the facade, so StorageProxy must already be
        // registered when the window starts.
        int lostCount = (Facade.Instance.RetrieveProxy(StorageProxy.P_NAME) as StorageProxy).gameSaveData.lostCount;

        gameObject.transform.FindChild("DescLb1").GetComponent<Text>().text = "只需" + rechargeData.price + "元立即获得<color=#ff0000ff>全套攻略</color>,或者失败累计" + GameConfig.rewardGLCount + "次(已失败" + lostCount + "次)，赠送您全套攻略！";
        gameObject.transform.FindChild("JinBiPanel2/NumLb").GetComponent<Text>().text = rechargeData.firstGive + "";
    }
}
