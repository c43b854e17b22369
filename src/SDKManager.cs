/*
 * A single scene component fronts every outside service the game uses: payments, rewarded,
 * interstitial and banner ads, share dialogs, version checks and TalkingData analytics. Awake
 * publishes the instance, registers the ad and share listeners and preloads ads, so it must run
 * before other code reads instance. Purchases enter at StartRecharge, which stores the callback
 * and order data, picks a path by platId and ends in OnPay. Rewarded ads enter at ShowRewardedAd,
 * which stores onRewardResult and tries the providers in turn; each provider's listener answers
 * that callback once and then clears it. The isRewarded flag is reset for each show and lets the
 * reward be granted once, and countdown makes IsRewardVideoReady report false until Update has run
 * it down.
 */
using UnityEngine;
using System.Collections;
using DG.Tweening;
using UnityEngine.Purchasing;
using System.Collections.Generic;
using System;
using UnityEngine.Advertisements;
using GameLib;
using cn.sharesdk.unity3d;
using Heyzap;

/// <summary>
/// sdk管理器，IAP，版本验证，热更新，组队，聊天，好友，排行榜，统计，分享，广告等
/// </summary>
public class SDKManager :  BaseManager,IStoreListener
{
    /// <summary>
    /// Assigned in Awake, so instance is null until this component has woken. A second copy would
    /// replace the first.
    /// </summary>
    static SDKManager m_instance;
    public static SDKManager instance { get { return m_instance; } }
    TJAP tjap;
    public string adTag = "default";
    bool isAlreadyShowVersionCheck = false;

    public enum ShareType
    {
        type1,
        type2,
    }

    VersionData versionData;

    IStoreController controller;
    RechargeData curRechargeData;
    public delegate void OnRechargeResult(string type);
    OnRechargeResult onRechargeCallBack;

    string orderId;

    public delegate void OnRewardResult(string type);

    /// <summary>
    /// Holds the pending rewarded-ad request. Every handler invokes it once and then sets it to
    /// null, so a second provider event cannot answer the same request.
    /// </summary>
    public OnRewardResult onRewardResult;//看广告获取奖励回调

    public delegate void OnCountdown(float seconds);
    //广告倒计时事件
    public event OnCountdown onCountdownEvent;

    /// <summary>
    /// Seconds left before a rewarded ad may be reported ready again. It is set from outside, run
    /// down by Update and broadcast through onCountdownEvent.
    /// </summary>
    public float countdown = 0;
    /// <summary>
    /// Unscaled seconds gathered towards the next one-second tick of countdown.
    /// </summary>
    float passTime = 0;
    /// <summary>
    /// ShowRewardedAd resets it; the first reward grant sets it, and later grants for the same show
    /// are ignored.
    /// </summary>
    bool isRewarded = false;
    bool isBVShow = false;//判断banerView是否显示

    public ShareSDK ssdk;
    public TDGAAccount account;

    private void Awake()
    {
        m_instance = this;

        // ShareSDK must sit on this same GameObject. Without it GetComponent returns null and the
        // next line throws.
        ssdk = gameObject.GetComponent<ShareSDK>();
        ssdk.shareHandler = OnShareResultHandler;
        HeyzapAds.Start("YOUR_HEYZAP_PUBLISHER_ID", HeyzapAds.FLAG_NO_OPTIONS);
        // Heyzap rewarded-video listener. The complete state grants the reward through
        // RechargeProxy, and the isRewarded guard stops a repeated completion state from paying
        // twice.
        HZIncentivizedAd.AdDisplayListener myListener = delegate (string adState, string adTag)
        {
            Debug.Log("HZIncentivizedAd:" + adState);
        
            if (adState.Equals("audio_finished"))
            {
                if(null != onRewardResult)
                {
                    onRewardResult("failed");
                    onRewardResult = null;
                }
            }
            if (adState.Equals("incentivized_result_complete") && !isRewarded)
            {
                PlayerAction(RV_HEYZAP_REWARD);
                isRewarded = true;
                 (PureMVC.Patterns.Facade.Instance.RetrieveProxy("RechargeProxy") as RechargeProxy).GetADReward();
            }
        };
        HZBannerAd.SetDisplayListener(delegate (string adState, string adTag)
        {
            if (adState == "loaded")
            {
                // A banner that finishes loading while isBVShow is false, such as after
                // HideBannerView or before any ShowBannerView, is hidden straight away.
                if(!isBVShow)
                    HZBannerAd.Hide();
            
            }
        });
        HZIncentivizedAd.SetDisplayListener(myListener);
        // TalkingData is started here, before any PlayerAction call this class makes.
        TalkingDataInit();
        //initOneWaySDK
        OneWaySDK.init ("", "YOUR_ONEWAY_APP_ID", false);
        OneWaySDK.onOneWaySDKReadyEvent += ((string placement) => {
            Debug.Log ("OneWaySDK is Ready for placement: " + placement);
        });
        OneWaySDK.onOneWaySDKDidStartEvent += ((string placement) => {
            Debug.Log ("OneWaySDK start to show placement: " + placement);
        });
        //显示成功
        OneWaySDK.onOneWaySDKDidFinishEvent += ((string placement, string state) => {  
            Debug.Log ("OneWaySDK Finished placement " + placement + "finish state is :" + state);
            // Any finish state counts as success. The reward is logged only when a request is
            // still pending.
            if(null != onRewardResult){
                onRewardResult("success");
                onRewardResult = null;
                PlayerAction(RV_ONEWAY_REWARD);
            }
        });

        //显示失败
        OneWaySDK.onOneWaySDKDidErrorEvent += ((string err, string msg) => {  
            Debug.Log ("OneWaySDK is err: " + err + ",message:" + msg);
            // Errors resolve the pending request as failed and clear it, so a later event for that
            // request finds nothing to answer.
            if(null != onRewardResult){
                onRewardResult("failed");
                onRewardResult = null;
            }
        });

        tjap = new TJAP(this);

        // Preloads all three Heyzap ad kinds so the first readiness checks can succeed.
        FetchAD();


    }



    //版本验证

    public void VersionCheck()
    {
        // This only starts the check. The result lands in versionData later, so ShowVersionView
        // does nothing until the request has finished and parsed.
        string url = "http://server.example:8000";
        url += "/version/check?channel=taptap&version=v0.3.4.19";
        StartCoroutine(DoVersionCheck(url));
    }

    IEnumerator DoVersionCheck(string url)
    {
        WWW www = new WWW(url);
        yield return www;

        // A network error or a parse failure leaves versionData as it was. On the first run it
        // stays null, which keeps the update prompt from showing.
        if (www.error != null)
        {
        }
        else
        {
            try
            {
                print(www.text);
                versionData = JsonUtility.FromJson<VersionData>(www.text);
                print(versionData.body.message);
            }
            catch (Exception e)
            {

            }
        }
    }


    public void ShowVersionView()
    {
        // Prompts at most once per instance, and only for an error-free reply with type above 0.
        // For example, error 0 with type 1 shows the prompt, and type 0 does not.
        if (versionData != null && versionData.error == 0 && versionData.type > 0 && !isAlreadyShowVersionCheck)
        {
            isAlreadyShowVersionCheck = true;
         
            AlertWindow.Open("检测到有新版本，有更多精彩的内容哦！请点击确认按钮进行版本更新", delegate (AlertWindow.Type type, AlertWindow alertWindow)
            {
            if (type == AlertWindow.Type.sure)
                {
                    // Confirm opens the url from the reply; any other choice does nothing here.
                    Application.OpenURL(versionData.body.url);
                }
            }, null);
        }
    }
    public void StartRecharge(RechargeData recharge, OnRechargeResult callBack)
    {

        Debug.Log("http://server.example:8000/pay/bjzl2");
        recharge.channel = "taptap";
        recharge.payCallBack = "http://server.example:8000/pay/bjzl2";//接收订单
        // The order id is the Unix timestamp at call time. Each call overwrites it, and OnPay
        // reports success against the current value.
        orderId = GameLib.Util.GetUnixTimestamp() + "";
        TDGAVirtualCurrency.OnChargeRequest(orderId, recharge.id, recharge.price, "CH", recharge.give + recharge.firstGive + recharge.normalGive, "PT");

        // The callback and data are stored before the delayed work so the later IAP and Android
        // results can reach them. A new call replaces the old callback.
        onRechargeCallBack = callBack;
        curRechargeData = recharge;
        // The normal path only simulates payment: success arrives after 2 seconds without going
        // through OnPay, so no charge success is logged. A platId other than normal, ios or
        // android stores the callback but starts nothing.
        if (recharge.platId == "normal" )
        {
            //模拟充值
            DG.Tweening.DOVirtual.DelayedCall(2, delegate ()
            {
                if (null != onRechargeCallBack)
                {
                    onRechargeCallBack("success");
                }
            });
        }
        else if (recharge.platId == "ios")
        {
            //延迟0.2s执行充值（这0.2s里面完成唤起IAP面板的准备）
            DG.Tweening.DOVirtual.DelayedCall(0.2f, delegate ()
            {
                // Types that RechargeConfig marks as consumable are bought as Consumable; all
                // others are bought as NonConsumable.
                ProductType pType = RechargeConfig.instance.isConsume((RechargeType)recharge.type) ? ProductType.Consumable : ProductType.NonConsumable;
                Debug.Log(pType);
                var builder = ConfigurationBuilder.Instance(StandardPurchasingModule.Instance());
                builder.AddProduct(recharge.chargePoint, pType);
                // Initialization is asynchronous. OnInitialized then starts the purchase of
                // chargePoint, and ProcessPurchase or OnPurchaseFailed ends in OnPay.
                UnityPurchasing.Initialize(this, builder);
            });
        }
        else if (recharge.platId == "android")
        {
            //延迟0.2s执行充值（这0.2s里面完成唤起IAP面板的准备）
            DG.Tweening.DOVirtual.DelayedCall(0.2f, delegate ()
            {
                // The whole RechargeData goes to the Java side as JSON through the DoPay call.
                string jsonPayData = JsonUtility.ToJson(recharge);
                CallSDKMethod("android", "com.velleria.iaptest.MainActivity", "DoPay", jsonPayData);
            });
        }
    }

    /// <summary>
    /// </summary>
    /// <param name="platform">"android"..</param>
    /// <param name="packageName"></param>
    /// <param name="methodName"></param>
    /// <param name="content"></param>
    public void CallSDKMethod(string platform, string packageName, string methodName, string content)
    {
        Debug.Log("CallSDKMethod:" + packageName + " " + methodName);
        Debug.Log(content);
        // Only the android platform does anything; other platform values are ignored.
        if (platform == "android")
        {

            AndroidJavaClass jc = new AndroidJavaClass(packageName);
            // Calls methodName on the Java class's static instance field, passing content as the
            // only string argument. If that field is null, nothing is called.
            AndroidJavaObject static_object = jc.GetStatic<AndroidJavaObject>("instance");            //获取activity单例，名字不要随便改
            if (static_object != null)
            {
                static_object.Call(methodName, content);


            }
        }
    }

    public void OnPay(string result)
    {
        Debug.Log("OnPay:" + result);
        // Without a stored callback the result is dropped. The callback is not cleared afterwards,
        // so it stays until the next StartRecharge.
        if (null != onRechargeCallBack)
        {
            // Only success is logged to TalkingData; cancel and failed go straight to the
            // callback.
            if (result == "success")
            {
                TDGAVirtualCurrency.OnChargeSuccess(orderId);
            }
            onRechargeCallBack(result);
        }
    }


    public void OnInitialized(IStoreController controller, IExtensionProvider extensions)
    {
        this.controller = controller;
        // Starts the purchase right after initialization, relying on the curRechargeData that
        // StartRecharge stored.
        controller.InitiatePurchase(curRechargeData.chargePoint);
    }

    public void OnInitializeFailed(InitializationFailureReason error)
    {
        Debug.Log("IAP初始化失败，请重新尝试！");
    }



    public PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs e)
    {
        Debug.Log("PurchaseProcessingResult");
        Debug.Log(e.purchasedProduct.receipt);
        Debug.Log(e.purchasedProduct.transactionID);
        Debug.Log(e.purchasedProduct.definition.id);
        Debug.Log(e.purchasedProduct.definition.storeSpecificId);
        // Parses the receipt JSON into ReciptObject. A Store value of fake does not report
        // success, yet the purchase is still returned as Complete.
        ReciptObject recipt = JsonUtility.FromJson<ReciptObject>(e.purchasedProduct.receipt);
        if(recipt.Store != "fake")
        {
            OnPay("success");
        }

        return PurchaseProcessingResult.Complete;
    }

    public void OnPurchaseFailed(Product item, PurchaseFailureReason r)
    {
        Debug.Log("OnPurchaseFailed:" + r);
        // User cancellation maps to cancel; every other reason maps to failed.
        if (r == PurchaseFailureReason.UserCancelled)
        {
            OnPay("cancel");
        }
        else
        {
            OnPay("failed");
        }
    }

    public void FetchAD()
    {
        HZInterstitialAd.Fetch();//加载插屏广告
        HZVideoAd.Fetch();//加载全屏广告
        HZIncentivizedAd.Fetch();//激励视频广告
    }

    public bool IsRewardVideoReady()
    {
        bool isReady = false;
        // While countdown is above zero, no rewarded ad is reported ready, whatever the providers
        // say.
        if (countdown > 0)
        {
            return isReady;
        }
        isReady = OneWaySDK.IsReady() || HZIncentivizedAd.IsAvailable() || tjap.IsRewardVideoReady();

        if (!isReady)
        {
            // When none of the three providers is ready, only the Heyzap ads are fetched again.
            FetchAD();
        }

        return isReady;
    }

    void Update()
    {
        if (countdown > 0)
        {
            // Unscaled time keeps the countdown running while Time.timeScale is 0.
            passTime += Time.unscaledDeltaTime;

            if (passTime >= 1)
            {
                // Each tick resets passTime to 0 and drops any excess over one second. A countdown
                // of 3 fires the event with 2, 1 and 0; a countdown of 2.5 fires 1.5, 0.5 and then
                // 0 after clamping.
                passTime = 0;
                countdown--;
                if (countdown <= 0)
                {
                    countdown = 0;
                }

                if (onCountdownEvent != null)
                {
                    onCountdownEvent(countdown);
                }
            }
        }
    }

    //播放广告
    public void ShowRewardedAd(OnRewardResult callback)
    {
        // A new show clears isRewarded so that this show's completion can grant the reward once.
        isRewarded = false;
        if (onCountdownEvent != null)
        {
            // Listeners receive the current countdown value before any provider is tried.
            onCountdownEvent(countdown);
        }
        // Stored before showing. If no provider is available, nothing plays and the callback stays
        // pending until a later event or DoRewardResult answers it.
        onRewardResult = callback;

        //广告播放顺序：heyzap，tjap，oneway

        if (HZIncentivizedAd.IsAvailable())
        {
            HZIncentivizedShowOptions options = new HZIncentivizedShowOptions();
            options.Tag = adTag;
            options.IncentivizedInfo = adTag;
			HZIncentivizedAd.ShowWithOptions(options);
            PlayerAction(RV_HEYZAP_START);
        }
        else if (tjap.IsRewardVideoReady())
        {
            tjap.ShowRewardVideo();
            PlayerAction(RV_TJAP_START);
        }
        else if (OneWaySDK.IsReady ()) {
            OneWaySDK.show ();
            PlayerAction(RV_ONEWAY_START);
        }
    }

    public void OnTJAPADCallBack(string result)
    {
        // Forwards the raw result string to the tjap object unchanged.
        tjap.OnADCallBack(result);
    }

    public void DoRewardResult(string value = "failed", int delay = 0)
    {
        // A zero-length DOMoveX tween serves as a timer: SetDelay waits delay seconds and
        // SetUpdate(true) ignores timeScale. It also sets this object's x position to 0. The
        // pending callback then receives value once and is cleared.
        this.gameObject.transform.DOMoveX(0, 0).SetDelay(delay).SetUpdate(true).OnComplete(delegate ()
        {
            if (null != onRewardResult)
            {
                onRewardResult(value);
                onRewardResult = null;
            }

        });
    }

    public void DoGetADReward(string from)
    {
        // Grants the ad reward through RechargeProxy and logs from as the TalkingData event, at
        // most once per ShowRewardedAd.
        if (!isRewarded)
        {
            PlayerAction(from);
            isRewarded = true;
            (PureMVC.Patterns.Facade.Instance.RetrieveProxy("RechargeProxy") as RechargeProxy).GetADReward();
        }
    }

    //显示banner
    public void ShowBannerView()
    {
        HZBannerShowOptions options = new HZBannerShowOptions();
        options.Tag = adTag;
        options.Position = HZBannerShowOptions.POSITION_BOTTOM;
        HZBannerAd.ShowWithOptions(options);
        // isBVShow lets the Heyzap load listener keep the banner visible, and tjap's banner is
        // toggled alongside it.
        isBVShow = true;
        tjap.ShowBanner(true);
    }
    //隐藏banner
    public void HideBannerView()
    {
        HZBannerAd.Hide();
        isBVShow = false;
        tjap.ShowBanner(false);
    }

    //插屏广告是否已加载
    public bool IsInterstitialLoaded()
    {
		// Reports ready if any of the Heyzap video, the Heyzap interstitial or the tjap insert is
		// available.
		return HZVideoAd.IsAvailable() || HZInterstitialAd.IsAvailable () || tjap.IsInsertReady();
    }
    //显示插屏广告
    public void ShowInterstitialAd()
    {
        HZShowOptions showOp = new HZShowOptions();
        showOp.Tag = "default";
        // The show event is logged even when none of the providers below is available.
        PlayerAction(TD_AD_SHOW_HZINTERSTITIALAD);
		// The order differs from IsInterstitialLoaded: Heyzap interstitial, then tjap insert, then
		// Heyzap video. If none is available, nothing shows.
		if (HZInterstitialAd.IsAvailable ()) {
			HZInterstitialAd.ShowWithOptions (showOp);
		} else if (tjap.IsInsertReady ()) {
			tjap.ShowInsert ();
		} else if (HZVideoAd.IsAvailable ()) {
			HZVideoAd.ShowWithOptions (showOp);
		}
    }
    /// <summary>
    /// 分享：type1 向好友求助当前关卡，type2 分享游戏；结果回到OnShareResultHandler
    /// </summary>
    public void Share(ShareType type, LevelData levelData)
    {
        ShareContent content = new ShareContent();
        // levelData is read only for type1, so it may be null for type2.
        content.SetText(type == ShareType.type1 ? levelData.info : GameConfig.SHARE_URL);
        content.SetUrl(GameConfig.SHARE_URL);
        ssdk.ShowPlatformList(null, content, 100, 100);
    }

    /// <summary>
    /// 分享结果回调
    /// </summary>
    /// <param name="reqID">请求ID，与发送请求时的ID一致</param>
    /// <param name="state">响应状态，成功、失败或已取消</param>
    /// <param name="type">平台类型</param>
    /// <param name="result">返回数据，json字符串，具体字段参照官方文档</param>
    void OnShareResultHandler(int reqID, ResponseState state, PlatformType type, System.Collections.Hashtable result)
    {
		// Only success raises the SHARE_SUCCESS_N notification; fail and cancel are only printed.
		if (state == ResponseState.Success)
		{
			print ("share successfully - share result :");
			PureMVC.Patterns.Facade.Instance.SendNotification("SHARE_SUCCESS_N");
		}
		else if (state == ResponseState.Fail) {
			print ("fail! throwable stack = " + result ["stack"] + "; error msg = " + result ["msg"]);
		}
		else if (state == ResponseState.Cancel) {
			print ("cancel !");
		}
    }

    //TalkingData初始化
    public void TalkingDataInit()
    {
        string appId = "YOUR_TALKINGDATA_APP_ID";
        TalkingDataGA.OnStart(appId, "taptap");

        // The TalkingData account is keyed on the device id.
        account = TDGAAccount.SetAccount(TalkingDataGA.GetDeviceId());
	}

    public const string TD_ACTION_START_APP = "StartApp";//启动应用
    public const string TD_ACTION_SPLASH_OVER = "SplashOver";//启动动画播放完毕

    public const string TD_CLICK_MFJB_BTN = "CLICK_MFJB_BTN";//免费金币按钮
    public const string TD_AD_SHOW_VIDEO = "AD_SHOW_VIDEO";//play普通视频广告
    public const string TD_AD_SHOW_REWARD_VIDEO = "SHOW_REWARD_VIDEO";//play的奖励视频广告
    public const string TD_AD_SHOW_HZINTERSTITIALAD = "AD_SHOW_HZINTERSTITIALAD";//heyzap插屏广告

    public const string RV_INMOBI_START = "RV_INMOBI_START";//开始播放inmobi广告
    public const string RV_INMOBI_REWARD = "RV_INMOBI_REWARD";//奖励inmobi广告
    public const string RV_HEYZAP_START = "RV_HEYZAP_START";//开始播放heyzap广告
    public const string RV_HEYZAP_REWARD = "RV_HEYZAP_REWARD";//奖励heyzap广告
    public const string RV_HEYZAP_REWARD_FAILED = "RV_HEYZAP_REWARD_FAILED";//奖励heyzap广告
    public const string RV_ONEWAY_START = "RV_ONEWAY_START";//开始播放oneway广告
    public const string RV_ONEWAY_REWARD = "RV_ONEWAY_REWARD";//奖励oneway广告
    public const string RV_TJAP_START = "RV_TJAP_START";//开始播放tjap广告
    public const string RV_TJAP_REWARD = "RV_TJAP_REWARD";//奖励tjap广告

    public void PlayerAction(string type, LevelData levelData = null)
    {
        // Each known event sends one entry named after itself with the value 1; StartApp instead
        // sends a timestamp string and IntValue 1. An unknown type still sends the event, with an
        // empty dictionary.
        Dictionary<string, object> param = new Dictionary<string, object>();
        switch (type)
        {
            case TD_ACTION_START_APP:
                {
                    DateTime now = System.DateTime.Now;
                    param.Add("StartAppStartAppTime", "startApp:" + "taptap" + "#" + now.ToString());
                    param.Add("IntValue", 1);
                }
                break;
            case TD_ACTION_SPLASH_OVER:
                {
                    param.Add(TD_ACTION_SPLASH_OVER, 1);
                }
                break;
            case TD_CLICK_MFJB_BTN:
                {
                    param.Add(TD_CLICK_MFJB_BTN, 1);
                }
                break;
            case TD_AD_SHOW_VIDEO:
                {
                    param.Add(TD_AD_SHOW_VIDEO, 1);
                }
                break;
            case TD_AD_SHOW_REWARD_VIDEO:
                {
                    param.Add(TD_AD_SHOW_REWARD_VIDEO, 1);
                }
                break;
            case TD_AD_SHOW_HZINTERSTITIALAD:
                {
                    param.Add(TD_AD_SHOW_HZINTERSTITIALAD, 1);
                }
                break;
            case RV_INMOBI_START:
                {
                    param.Add(RV_INMOBI_START, 1);
                }
                break;
            case RV_INMOBI_REWARD:
                {
                    param.Add(RV_INMOBI_REWARD, 1);
                }
                break;
            case RV_HEYZAP_START:
                {
                    param.Add(RV_HEYZAP_START, 1);
                }
                break;
            case RV_HEYZAP_REWARD:
                {
                    param.Add(RV_HEYZAP_REWARD, 1);
                }
                break;
            case RV_HEYZAP_REWARD_FAILED:
                {
                    param.Add(RV_HEYZAP_REWARD_FAILED, 1);
                }
                break;
            case RV_ONEWAY_START:
                {
                    param.Add(RV_ONEWAY_START, 1);
                }
                break;
            case RV_ONEWAY_REWARD:
                {
                    param.Add(RV_ONEWAY_REWARD, 1);
                }
                break;
            case RV_TJAP_START:
                {
                    param.Add(RV_TJAP_START, 1);
                }
                break;
            case RV_TJAP_REWARD:
                {
                    param.Add(RV_TJAP_REWARD, 1);
                }
                break;
        }   

        TalkingDataGA.OnEvent(type, param);

    }

	void OnDestroy()
    {
        // Pairs with the OnStart call in TalkingDataInit.
        TalkingDataGA.OnEnd();
    } 


}

/// <summary>
/// These are the receipt fields ProcessPurchase reads. JsonUtility fills them by matching JSON key
/// names exactly, including case.
/// </summary>
public class ReciptObject
{
    public string Store;
    public string TransactionID;
    public string Payload;
}
