/*
 * Mediator for the login screen. The constructor builds the view and works out once whether the
 * new-player pack can still be bought. The start button leads to the guide level or the chapter
 * list. The new-player button opens XinShouWindow, and its purchase enters the recharge flow
 * through RECHARGE_START_N. A successful recharge result closes that window and hides the pack
 * entry. A no-next-level notification opens GuysWindow.
 */
using PureMVC.Interfaces;
using PureMVC.Patterns;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 登录界面的中介，控制登录界面的流向。
/// 点击开始后，未完成引导关卡则进入引导关卡，否则进入章节界面。
/// 同时处理新手礼包的充值。
/// </summary>
public class LoginViewMediator : Mediator
{
    /// <summary>
    /// 中介命名。
    /// </summary>
    public new const string MEDIATOR_NAME = "LoginViewMediator";

    /// <summary>
    /// 构造函数。
    /// </summary>
    public LoginViewMediator() : base(MEDIATOR_NAME)
    {
        // The view is parented under the shared canvas with worldPositionStays true, and LoginView
        // is added at runtime instead of living on the prefab.
        view = GameObject.Instantiate(Resources.Load<GameObject>("UI/Login/LoginView"), DisplayManager.canvas.transform, true).AddComponent<LoginView>();
        // This is computed from the saved purchase list only at construction, and after a success
        // the entry is hidden through ShowXinShou instead.
        view.isXinShouCanRecharge = (Facade.RetrieveProxy(RechargeProxy.P_NAME) as RechargeProxy).CanDoRecharge(RechargeType.XinShou);
    }

    private void StartGameEvent()
    {
        // The login view is told to leave before the next screen is requested.
        SendNotification(LoginCommand.EXIT_LOGIN_VIEW_N);
        // The guide level comes first until it is finished. After that, start always goes to the
        // chapter list.
        if (!(Facade.RetrieveProxy(ChapterProxy.P_NAME) as ChapterProxy).guideLevelVO.isFinish)
        {
            SendNotification(LevelCommand.ENTER_LEVEL_VIEW_N, (Facade.RetrieveProxy(ChapterProxy.P_NAME) as ChapterProxy).guideLevelVO);
        }
        else
        {
            SendNotification(ChapterCommand.ENTER_CHAPTER_VIEW_N);
        }
    }

    private void XinShouEvent()
    {
        // The window is kept on the view so that HandleNotification can dispose it after a
        // successful purchase.
        view.xinShouWindow = BaseWindow.Open<XinShouWindow>(XinShouWindow.PB_PATH);
        view.xinShouWindow.onBuyClickEvent += delegate (RechargeData rechargeData)
        {
            // RechargeCommand stores this entry on RechargeProxy and opens the cashier.
            SendNotification(RechargeCommand.RECHARGE_START_N, rechargeData);
        };
    }
    #region IMediator Members

    /// <summary>
    /// 当这个中介在中介管理器登记的时候调用。
    /// </summary>
    public override void OnRegister()
    {
        // The view events are hooked here, after the facade has registered the mediator, and not
        // in the constructor.
        view.startGameEvent += StartGameEvent;
        view.xinShouEvent += XinShouEvent;
    }

    /// <summary>
    /// 当这个中介在中介管理器移除的时候调用。
    /// </summary>
    public override void OnRemove()
    {
        GameObject.Destroy(view.gameObject);
    }

    /// <summary>
    /// 监听消息方法。
    /// </summary>
    /// <returns>消息列表。</returns>
    public override IList<string> ListNotificationInterests()
    {
        List<string> notifications = new List<string>();
        notifications.Add(RechargeProxy.ON_RECHARGE_RESULT_N);
        notifications.Add(LevelViewMediator.NO_NEXT_LEVEL_N);
        return notifications;
    }

    /// <summary>
    /// 消息处理方法，处理充值结果和没有下一关的消息。
    /// </summary>
    /// <param name="notification">消息。</param>
    public override void HandleNotification(INotification notification)
    {
        string name = notification.Name;
        object body = notification.Body;
        if (name == RechargeProxy.ON_RECHARGE_RESULT_N)
        {
            object[] datas = body as object[];
            // The body is the object array that RechargeProxy sends, holding the entry and the
            // result string. Only "success" changes anything, and cancel or failure leaves the
            // window open.
            if ((datas[1] as string) == "success")
            {
                view.xinShouWindow.Dispose();
                view.xinShouWindow = null;
                view.ShowXinShou(false);
            }
        }
        else if (name == LevelViewMediator.NO_NEXT_LEVEL_N)
        {
            // GuysWindow opens from here whenever a level reports that it has no next level.
            BaseWindow.Open<GuysWindow>(GuysWindow.PB_PATH);
        }
    }
    #endregion

    private LoginView view
    {
        get { return (this.ViewComponent as LoginView); }
        set { this.ViewComponent = value; }
    }
}
