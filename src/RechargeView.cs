/*
 * Blocking window shown while the SDK payment runs. Start initialises the base window and turns
 * off the open tween.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 充值界面，点击充值后显示
/// </summary>
public class RechargeView : NormalWindow
{
    private const string PATH = "UI/Recharge/";
    private const string NAME = "RechargeWindow";
    public static string PB_PATH = "UI/Recharge/RechargeWindow";
    public RechargeView() : base()
    {
    }

    void Start()
    {
        base.Init();
        useTween = false;
    }
}
