/*
 * Window that plays a rewarded video through SDKManager and closes itself when the result arrives.
 * Start runs Init, hides the VideoTest and WindowTest children and wires WindowTest's CloseBtn to
 * OnClose. It then branches on type: Video plays the ad, and Window calls ShowWindowAD. The fields
 * type and playType must be set before Start runs, for example right after Open.
 */
using UnityEngine;
using UnityEngine.UI;

public class ShenMiWindow : NormalWindow
{
    public static string PB_PATH = "UI/Window/ShenMi/ShenMiWindow";
    private const string PATH = "UI/Window/ShenMi/";
    private const string NAME = "ShenMiWindow";

    private GameObject VideoTest;
    private GameObject WindowTest;
    private Button CloseBtn;

    public string type;
    public string playType;
    public delegate void OnAdSuccessShownDelegate();
    public event OnAdSuccessShownDelegate onAdSuccessShownEvent;

    // Use this for initialization
    void Start()
    {
        Init();

        // Init has already run OnOpen with the earlier value, so this only changes closing:
        // OnClose then disposes at once.
        useTween = false;


        VideoTest = gameObject.transform.FindChild("VideoTest").gameObject;
        WindowTest = gameObject.transform.FindChild("WindowTest").gameObject;
        CloseBtn = WindowTest.transform.FindChild("CloseBtn").GetComponent<Button>();
        CloseBtn.onClick.AddListener(() =>
        {
            OnClose();
        });

        VideoTest.SetActive(false);
        WindowTest.SetActive(false);

        if (type == "Video")
        {
            ShowRewardedAd();
        }
        else if (type == "Window")
        {
            ShowWindowAD();
        }
        
    }


    public void ShowRewardedAd()
    {
        // When no video is ready, the window closes at once. This raises onCloseBtnClickEvent but
        // not onAdSuccessShownEvent.
        if (SDKManager.instance.IsRewardVideoReady())
        {
            // For mfjb, the SDK countdown restarts from GameConfig.countdownTime, and ShopWindow's
            // ad button counts that down.
            if (playType == "mfjb")
            {
                SDKManager.instance.countdown = GameConfig.countdownTime;
                SDKManager.instance.PlayerAction("SHOW_REWARD_VIDEO", null);
            }
            else
            {
                SDKManager.instance.PlayerAction("AD_SHOW_VIDEO", null);
            }
            
            SDKManager.instance.ShowRewardedAd(
                (type) =>
                {
                    // The results success, skipped and failed all close the window. Any other
                    // string leaves it open. Only success also raises onAdSuccessShownEvent, after
                    // the close event.
                    switch (type)
                    {
                        case "success":
                            DisposeWithEvent();
                            // It runs after Dispose, so listeners must not touch this window.
                            if (onAdSuccessShownEvent != null)
                            {
                                onAdSuccessShownEvent();
                            }
                            break;
                        case "skipped":
                            DisposeWithEvent();
                            break;
                        case "failed":
                            DisposeWithEvent();
                            break;
                        default:
                            break;
                    }

                }
            );
        }
        else
        {
            DisposeWithEvent();
        }
        
    }

    public void ShowWindowAD()
    {
        
    }

}
