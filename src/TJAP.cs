/*
 * Wraps an Android advertising SDK that is reached through static calls on the Java class
 * com.tjap.Manager. The constructor starts the SDK and names the owning SDKManager's GameObject as
 * the callback target. Every SDK call goes through the static jo handle, so an instance must be
 * built before any method runs. Banners, interstitials and rewarded videos are driven through show
 * and ready calls. SDK events come back as pipe-separated strings to OnADCallBack, which logs them
 * and reports rewarded-video outcomes to the SDKManager.
 */
using UnityEngine;
using UnityEngine.UI;

public class TJAP {

    /// <summary>
    /// Because this field is static, every instance shares it and each constructor call replaces
    /// it; calling a method before any construction dereferences null.
    /// </summary>
    private static AndroidJavaObject jo;
    private const string appKey = "YOUR_TJAP_APP_KEY";
    private SDKManager sdkManager;
    /// <summary>
    /// Holds the last banner state the game asked for; OnADCallBack checks it to close a banner
    /// that becomes exposed after it was turned off.
    /// </summary>
    private bool isBannerShow = false;

    public TJAP(SDKManager sdkManager)
    {
        this.sdkManager = sdkManager;
        jo = new AndroidJavaObject("com.tjap.Manager");
        Debug.Log("TJAP启动:" + appKey);
        jo.CallStatic("start", appKey);
        // The Java side is given a GameObject name and a method name, so renaming the SDKManager's
        // object changes where events are delivered.
        jo.CallStatic("setCallBack", new object[] { sdkManager.gameObject.name, "OnTJAPADCallBack" });
    }

    /// <summary>
    /// Banner广告，参数为bool值，false为关闭广告，true为打开广告
    /// </summary>
    public void ShowBanner(bool value)
    {
        // The wanted state is recorded before the SDK call, so a later exposure event can be
        // checked against it.
        isBannerShow = value;
        if (value)
            jo.CallStatic("showBanner");
        else
            jo.CallStatic("closeBanner");
    }

    /// <summary>
    /// 插屏是否准备就绪
    /// </summary>
    public bool IsInsertReady()
    {
        bool state = jo.CallStatic<bool>("isInsertReady");
        return state;
    }

    /// <summary>
    /// 插屏显示
    /// </summary>
    public void ShowInsert()
    {
        jo.CallStatic("showInsert");
    }

    public void ShowRewardVideo()
    {
        // Nothing happens when no video is ready, and the SDKManager gets no result report in that
        // case.
        if (IsRewardVideoReady())
        {
            Debug.Log("展示激励视频");
            jo.CallStatic("showIncent");
            // This reports failed with 5 right after the show call, before any outcome; the Incent
            // callbacks later report failed with 0, and only onADComplete also grants the reward.
            sdkManager.DoRewardResult("failed", 5);
        }
    }

    public bool IsRewardVideoReady()
    {
        bool state = jo.CallStatic<bool>("isIncentReady");
        return state;
    }

    public void OnADCallBack(string result)
    {
        string tips = string.Empty;
        // Messages take the form kind|event or kind|event|error; for example,
        // "Incent|onADComplete" splits into ["Incent","onADComplete"]. A message with no '|' makes
        // info[1] throw for the known kinds, and the error events read info[2].
        string[] info = result.Split('|');
        switch (info[0])
        {
            case "Banner":
                switch (info[1])
                {
                    case "onADReceive":
                        tips = "接收到Banner广告";
                        break;
                    case "onADExposure":
                        tips = "曝光Banner广告";
                        // An exposure that arrives after ShowBanner(false) closes the banner
                        // again, and isBannerShow stays false because ShowBanner(false) writes
                        // false.
                        if (!isBannerShow)
                        {
                            ShowBanner(false);
                        }
                        break;
                    case "onADClicked":
                        tips = "点击Banner广告";
                        break;
                    case "onADClosed":
                        tips = "关闭Banner广告";
                        break;
                    case "onNoAD":
                        tips = "无Banner广告,error:" + info[2];
                        break;
                    default:
                        break;
                }
                break;
            case "Insert":
                switch (info[1])
                {
                    case "onADReceive":
                        tips = "接收到插屏广告";
                        break;
                    case "onADOpened":
                        tips = "打开插屏广告";
                        break;
                    case "onADExposure":
                        tips = "曝光插屏广告";
                        break;
                    case "onADClicked":
                        tips = "点击插屏广告";
                        break;
                    case "onADClosed":
                        tips = "关闭插屏广告";
                        break;
                    case "onNoAD":
                        tips = "无插屏广告,error:" + info[2];
                        break;
                    default:
                        break;
                }
                break;
            case "Incent":
                switch (info[1])
                {
                    case "onADDownload":
                        tips = "下载激励视频";
                        break;
                    case "onADComplete":
                        tips = "完成激励视频";
                        // The result is reported before the reward is granted, and DoGetADReward
                        // then receives the fixed id RV_TJAP_REWARD.
                        sdkManager.DoRewardResult("failed", 0);
                        sdkManager.DoGetADReward("RV_TJAP_REWARD");
                        break;
                    case "onADClosed":
                        tips = "关闭激励视频";
                        sdkManager.DoRewardResult("failed", 0);
                        break;
                    case "onADFail":
                        tips = "未完成激励视频,error:" + info[2];
                        sdkManager.DoRewardResult("failed", 0);
                        break;
                    default:
                        break;
                }
                break;
            case "Native":
                switch (info[1])
                {
                    case "onADReceive":
                        tips = "接收到原生广告";
                        break;
                    case "onADOpened":
                        tips = "打开原生广告";
                        break;
                    case "onADExposure":
                        tips = "曝光原生广告";
                        break;
                    case "onADClicked":
                        tips = "点击原生广告";
                        break;
                    case "onADClosed":
                        tips = "关闭原生广告";
                        break;
                    case "onNoAD":
                        tips = "无原生广告,error:" + info[2];
                        break;
                    case "onADError":
                        tips = "原生广告错误,error:" + info[2];
                        break;
                    default:
                        break;
                }
                break;
            case "Splash":
                switch (info[1])
                {
                    case "onADExposure":
                        tips = "曝光开屏广告";
                        break;
                    case "onADClicked":
                        tips = "点击开屏广告";
                        break;
                    case "onADClosed":
                        tips = "关闭开屏广告";
                        break;
                    case "onNoAD":
                        tips = "无开屏广告,error:" + info[2];
                        break;
                    default:
                        break;
                }
                break;
            case "Awake":
                switch (info[1])
                {
                    case "onADExposure":
                        tips = "曝光唤醒广告";
                        break;
                    case "onADClicked":
                        tips = "点击唤醒广告";
                        break;
                    case "onADClosed":
                        tips = "关闭唤醒广告";
                        break;
                    case "onNoAD":
                        tips = "无唤醒广告,error:" + info[2];
                        break;
                    default:
                        break;
                }
                break;
            // Unknown kinds and events leave tips empty, so the log line ends after its prefix.
            default:
                break;
        }
        Debug.Log("广告回调信息： " + tips);
    }
}
