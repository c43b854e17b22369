/*
 * Mediator for the cashier window, created with the entry being bought. The constructor opens the
 * window and subscribes to it. A buy click becomes RECHARGE_SDK_START_N carrying the chosen
 * channel string, and the close button becomes RECHARGE_OVER_N, which ends the whole recharge
 * flow. Removing the mediator disposes the window.
 */
using PureMVC.Interfaces;
using PureMVC.Patterns;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 收银台
/// 用户选择充值方式
/// </summary>
public class CashierWindowMediator : Mediator
{
    public new const string M_NAME = "CashierWindowMediator";

    public CashierWindowMediator(RechargeData rechargeData) : base(M_NAME)
    {
        view = BaseWindow.Open<CashierWindow>(CashierWindow.PB_PATH);
        view.onBuyClickEvent += OnBuyClickEvent;

        view.onCloseBtnClickEvent += OnCloseBtnClickEvent;
        // This is set in the same call as Open, so it is in place before the window's Start reads
        // the price.
        view.rechargeData = rechargeData;
    }

    public void OnBuyClickEvent(string rechargeChannel)
    {
        // RechargeCommand handles this by starting the SDK payment and opening the blocking
        // RechargeView. This mediator stays registered until RECHARGE_OVER_N.
        SendNotification(RechargeCommand.RECHARGE_SDK_START_N, rechargeChannel);
    }

    public void OnCloseBtnClickEvent()
    {
        SendNotification(RechargeCommand.RECHARGE_OVER_N);
    }

    public override void OnRemove()
    {
        view.Dispose();
    }

    public override IList<string> ListNotificationInterests()
    {
        // The window only sends notifications outward, so this mediator listens to none.
        return new List<string>();
    }

    public override void HandleNotification(INotification notification)
    {
        string name = notification.Name;
        object body = notification.Body;
    }

    private CashierWindow view
    {
        get { return (this.ViewComponent as CashierWindow); }
        set { this.ViewComponent = value; }
    }
}
