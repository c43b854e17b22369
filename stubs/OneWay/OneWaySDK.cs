// Stand-in for the OneWay ad SDK (ad service): never has an ad ready.
using System;
using UnityEngine;

public static class OneWaySDK
{
    public static event Action<string> onOneWaySDKReadyEvent;
    public static event Action<string> onOneWaySDKDidStartEvent;
    public static event Action<string, string> onOneWaySDKDidFinishEvent;
    public static event Action<string, string> onOneWaySDKDidErrorEvent;

    public static void init(string publishId, string appId, bool debug)
    {
    }

    public static bool IsReady()
    {
        return false;
    }

    public static void show()
    {
        Debug.Log("OneWaySDK show: no ad ready");
    }

    // Engine hook: drops every listener.
    internal static void Reset()
    {
        onOneWaySDKReadyEvent = null;
        onOneWaySDKDidStartEvent = null;
        onOneWaySDKDidFinishEvent = null;
        onOneWaySDKDidErrorEvent = null;
    }
}
