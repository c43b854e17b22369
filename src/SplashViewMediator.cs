/*
 * Mediator for the splash screen. The constructor instantiates the prefab under the canvas and
 * adds SplashView to it. OnRegister listens for the end of the splash. When the splash ends, the
 * mediator closes itself through EXIT_SPLASH_VIEW_N and then opens the introduction or the login
 * screen, depending on the saved isStepToLogin flag. OnRemove reports SplashOver through
 * SDKManager and destroys the view.
 */
using PureMVC.Interfaces;
using PureMVC.Patterns;
using UnityEngine;

/// <summary>
/// 起始界面中介，负责进入登录游戏。
/// </summary>
public class SplashViewMediator : Mediator
{
    /// <summary>
    /// 中介命名。
    /// </summary>
    public new const string MEDIATOR_NAME = "SplashViewMediator";

    /// <summary>
    /// 构造函数
    /// </summary>
    public SplashViewMediator() : base(MEDIATOR_NAME)
    {
        // worldPositionStays is false here, so the prefab keeps its own local layout under the
        // canvas.
        view = GameObject.Instantiate(Resources.Load<GameObject>("UI/Splash/SplashView"), DisplayManager.canvas.transform, false).AddComponent<SplashView>();
    }

    #region IMediator Members

    private void ShowFinishEvent()
    {
        // The exit is sent first so that the splash is removed and its view destroyed before the
        // next screen is requested.
        SendNotification(SplashCommand.EXIT_SPLASH_VIEW_N);

        // isStepToLogin stays false until StorageProxy.EnterLogin sets and saves it. Until then
        // every launch shows the introduction.
        if(!(Facade.RetrieveProxy(StorageProxy.P_NAME) as StorageProxy).gameSaveData.isStepToLogin)
        {
            SendNotification(IntroduceCommand.ENTER_INTRODUCE_VIEW_N);
        }
        else
        {
            SendNotification(LoginCommand.ENTER_LOGIN_VIEW_N);
        }
    }

    /// <summary>
    /// 当这个中介在中介管理器登记的时候调用。
    /// </summary>
    public override void OnRegister()
    {
        view.showFinishEvent += ShowFinishEvent;
    }

    /// <summary>
    /// 当这个中介在中介管理器移除的时候调用。
    /// </summary>
    public override void OnRemove()
    {
        // SplashOver is reported on removal, with no extra data.
        SDKManager.instance.PlayerAction("SplashOver", null);
        GameObject.Destroy(view.gameObject);
    }

    #endregion

    //视图指针。
    private SplashView view
    {
        get { return (this.ViewComponent as SplashView); }
        set { this.ViewComponent = value; }
    }
}
