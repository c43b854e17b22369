/*
 * Mediator for the blocking RechargeView that covers the screen while the SDK payment is in
 * progress. It opens the view on construction, disposes it on removal, and listens only for
 * ON_RECHARGE_RESULT_N.
 */
using PureMVC.Interfaces;
using PureMVC.Patterns;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 充值界面
/// 为了避免用户误操作，进行充值时屏蔽界面，直接等待充值结果返回
/// </summary>
public class RechargeViewMediator : Mediator
{
    public new const string M_NAME = "RechargeViewMediator";

    public RechargeViewMediator() : base(M_NAME)
    {
        view = BaseWindow.Open<RechargeView>(RechargeView.PB_PATH);
    }

    public override void OnRemove()
    {
        view.Dispose();
    }

    public override IList<string> ListNotificationInterests()
    {
        List<string> notifications = new List<string>();
        notifications.Add(RechargeProxy.ON_RECHARGE_RESULT_N);
        return notifications;
    }

    public override void HandleNotification(INotification notification)
    {
        string name = notification.Name;
        object body = notification.Body;

        if (name == RechargeProxy.ON_RECHARGE_RESULT_N)
        {
            // Any result, cancel and failure included, ends the flow. RechargeCommand then removes
            // this mediator and the cashier mediator, which disposes both windows.
            SendNotification(RechargeCommand.RECHARGE_OVER_N);
        }
    }

    private RechargeView view
    {
        get { return (this.ViewComponent as RechargeView); }
        set { this.ViewComponent = value; }
    }
}
