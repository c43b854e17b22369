/*
 * Shop window that builds one goods entry per Shop recharge item, ordered by sortIndex, and
 * exposes buy and ad clicks as events. Each entry's BuyBtn forwards its RechargeData through
 * onBuyClickEvent. The ShenMiButton state on ADBtn decides whether a click shows an alert or
 * raises onADClickEvent. Start subscribes to SDKManager's countdown and pushes the current value
 * once, and OnDestroy unsubscribes.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public class ShopWindow : NormalWindow {
    public static string PB_PATH = "UI/Shop/ShopWindow";
    private const string PATH = "UI/Shop/";
    private const string NAME = "ShopWindow";

    public Button ShareBtn;
    public Button ADBtn;

    public delegate void OnBuyClickDelegate(RechargeData rechargeData);
    public event OnBuyClickDelegate onBuyClickEvent;

    public delegate void OnADClickDelegate();
    public event OnADClickDelegate onADClickEvent;

    // Use this for initialization
    void Start() {
        Init();
        List<RechargeData> rechargeDataList = RechargeConfig.instance.GetRechargeByType(RechargeType.Shop);
        // An empty list creates no goods, but the ad and share buttons are still wired.
        if (rechargeDataList.Count > 0)
        {
            // Ascending by sortIndex; equal values compare as 0.
            rechargeDataList.Sort((RechargeData a, RechargeData b) =>
            {
                if (a.sortIndex > b.sortIndex)
                {
                    return 1;
                }
                else
                {
                    return a.sortIndex < b.sortIndex ? -1 : 0;
                }
            });

            // Entries are instantiated in sorted order under GoodsPanel. For example, sortIndex
            // values 3, 1, 2 appear as 1, 2, 3.
            for (int i = 0; i < rechargeDataList.Count; ++i)
            {
                this.CreateGoods(rechargeDataList[i]);
            }
        }

        ADBtn.onClick.AddListener(() =>
        {
           

            // In the wait state a click does nothing; only no_fill and normal react.
            if(ADBtn.GetComponent<ShenMiButton>().state == "no_fill")
            {
                AlertWindow.Open("小视频正在准备，供应商延迟，请稍后重试", null, null);
            }
            else if(ADBtn.GetComponent<ShenMiButton>().state == "normal")
            {
                onADClickEvent();
            }
            

        });
        ShareBtn.onClick.AddListener(() => { SDKManager.instance.Share(SDKManager.ShareType.type2, null); });
        SDKManager.instance.onCountdownEvent += SDKManager_instance_onCountdownEvent;
        // Pushing the current value once makes the button correct before the first countdown event
        // arrives.
        SDKManager_instance_onCountdownEvent(SDKManager.instance.countdown);


    }


    private void SDKManager_instance_onCountdownEvent(float seconds)
    {
        ADBtn.GetComponent<ShenMiButton>().UpdateView(seconds);
    }

    private void OnDestroy()
    {
        // Without this, SDKManager would keep the handler and call UpdateView on a destroyed
        // button.
        SDKManager.instance.onCountdownEvent -= SDKManager_instance_onCountdownEvent;
    }

    private void OnBuyBtnClick(RechargeData rechargeData)
    {
        if (onBuyClickEvent != null)
        {
            onBuyClickEvent(rechargeData);
        }
    }

    /// <summary>
    /// Each BuyBtn lambda captures this call's own rechargeData, so every entry reports its own
    /// item.
    /// </summary>
    private void CreateGoods(RechargeData rechargeData)
    {


        GameObject goods = GameManager.instance.Instantiate(
            Resources.Load<GameObject>("UI/Shop/Goods"),
            gameObject.transform.FindChild("GoodsPanel"),
            true
        );
        goods.SetActive(true);

        goods.transform.FindChild("BuyBtn").GetComponent<Button>().onClick.AddListener(() =>
        {
            this.OnBuyBtnClick(rechargeData);
        });
        goods.transform.FindChild("Bg").GetComponent<Image>().sprite = Resources.Load<Sprite>(rechargeData.iconPath);
        // SetNativeSize resizes Bg to the loaded icon's pixel size, so entries can differ in size.
        goods.transform.FindChild("Bg").GetComponent<Image>().SetNativeSize();


        // Appending string.Empty turns the numeric price and give values into label text.
        goods.transform.FindChild("Detail/PriceLb").GetComponent<Text>().text = rechargeData.price + string.Empty;
        goods.transform.FindChild("Detail/GiveLb").GetComponent<Text>().text = rechargeData.give + string.Empty;


    }
}
