/*
 * Static tuning values for costs, rewards, ad pacing, sharing and server endpoints. Other classes
 * read them directly. The non-const fields can be changed at runtime.
 */
using UnityEngine;

public class GameConfig {

    public static string platform = "android";
    public const string CHANNEL = "taptap";
    public const string SHARE_URL = "http://l.taptap.com/udcdKnkr";
    public const string VERSION = "v0.3.4.19";

    /// <summary>
    /// Holds three hint costs in increasing order.
    /// </summary>
    public static int[] hintCostArr = new int[] { 5, 20, 50 };
    public static int jumpLevelCost = 100;

    public static int levelRewardMoney = 20;
    public static int rewardedVideoMoney = 30;
    public static int shareMoney = 10;
    public static int shareMaxCount = 10;
    public static int showADRechargeTimes = 6;
    /// <summary>
    /// Holds 60 entries in five rows of twelve, and each row starts with the same code.
    /// </summary>
    public static string[] showSequence = new string[] {
        "BC","AD","AD","GL","AD","AD","XS","AD","AD","GS","AD","AD",
        "BC","AD","AD","AD","AD", "AD","AD","AD","AD","AD","AD","AD",
        "BC","AD","AD","AD","AD", "AD","AD","AD","AD","AD","AD","AD",
        "BC","AD","AD","AD","AD", "AD","AD","AD","AD","AD","AD","AD",
        "BC","AD","AD","AD","AD", "AD","AD","AD","AD","AD","AD","AD"
    };

    /// <summary>
    /// ShenMiWindow copies this into SDKManager.countdown when playType is mfjb. ShenMiButton then
    /// shows that countdown in seconds until it reaches zero.
    /// </summary>
    public static int countdownTime = 30;
    public static int rewardGLCount = 200;
    public static int rewardGSCount = 500;
    public const string SERVER_URL = "http://api.game.example:8000";
    public const string PAY_CALL_BACK = "http://api.game.example:8000/pay/bjzl2";

}
