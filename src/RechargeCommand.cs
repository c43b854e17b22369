/*
 * Drives the recharge flow through notifications. RECHARGE_START_N stores the chosen entry on
 * RechargeProxy and opens the cashier. RECHARGE_SDK_START_N starts the SDK payment with the chosen
 * channel and opens the blocking RechargeView. RECHARGE_OVER_N tears down whichever of the two
 * mediators exist and unregisters itself. SHARE_SUCCESS_N grants the daily share reward.
 */
using PureMVC.Interfaces;
using PureMVC.Patterns;

public class RechargeCommand : SimpleCommand
{
    /// <summary>
    /// 充值开始
    /// </summary>
    public const string RECHARGE_START_N = "RECHARGE_START_N";
    /// <summary>
    /// 充值结束
    /// </summary>
    public const string RECHARGE_OVER_N = "RECHARGE_OVER_N";

    public const string SHARE_SUCCESS_N = "SHARE_SUCCESS_N";

    public const string RECHARGE_SDK_START_N = "RECHARGE_SDK_START_N";

    public RechargeCommand() : base() { }

    public override void Execute(INotification notification)
    {
        string name = notification.Name;
        object body = notification.Body;
        if (name == RECHARGE_START_N)
        {
            (Facade.RetrieveProxy(RechargeProxy.P_NAME) as RechargeProxy).rechargeData = body as RechargeData;
            // RECHARGE_OVER_N is registered only for the length of a flow, and it unregisters
            // itself when it runs.
            Facade.RegisterCommand(RECHARGE_OVER_N, typeof(RechargeCommand));
            Facade.RegisterMediator(new CashierWindowMediator(body as RechargeData));

        }
        else if (name == RECHARGE_SDK_START_N)
        {
            // It is registered again here too, so the over step works even if the SDK stage is
            // reached without the cashier stage.
            Facade.RegisterCommand(RECHARGE_OVER_N, typeof(RechargeCommand));
            (Facade.RetrieveProxy(RechargeProxy.P_NAME) as RechargeProxy).StartRecharge(body as string);
            Facade.RegisterMediator(new RechargeViewMediator());
        }
        else if (name == RECHARGE_OVER_N)
        {
            // The over step can arrive while the cashier alone is open (its close button) or while
            // both are open (a payment result), so each mediator is checked before removal.
            if (Facade.HasMediator(CashierWindowMediator.M_NAME))
            {
                Facade.RemoveMediator(CashierWindowMediator.M_NAME);
            }
            if (Facade.HasMediator(RechargeViewMediator.M_NAME))
            {
                Facade.RemoveMediator(RechargeViewMediator.M_NAME);
            }
            Facade.RemoveCommand(RECHARGE_OVER_N);
        }
        else if (name == SHARE_SUCCESS_N)
        {
            (Facade.RetrieveProxy(RechargeProxy.P_NAME) as RechargeProxy).GetShareReward();
        }
    }
}
