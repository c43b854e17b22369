// Stand-in for the TalkingData game analytics SDK: nothing is sent, each call logs one line.
using System;
using System.Collections.Generic;
using System.Security.Cryptography;
using System.Text;
using UnityEngine;

public static class TalkingDataGA
{
    public static void OnStart(string appId, string channelId)
    {
        Debug.Log("TalkingData OnStart " + appId + " " + channelId);
    }

    public static void OnEnd()
    {
        Debug.Log("TalkingData OnEnd");
    }

    /// <summary>
    /// The parameters are ignored, not even logged.
    /// </summary>
    public static void OnEvent(string actionId, Dictionary<string, object> parameters)
    {
        Debug.Log("TalkingData OnEvent " + actionId);
    }

    // The same id on every run on this machine: a hash of the machine's name.
    public static string GetDeviceId()
    {
        byte[] hash = MD5.HashData(Encoding.UTF8.GetBytes(Environment.MachineName));
        string id = Convert.ToHexString(hash).ToLowerInvariant();
        Debug.Log("TalkingData GetDeviceId " + id);
        return id;
    }
}

public class TDGAAccount
{
    private readonly string accountId;

    private TDGAAccount(string accountId)
    {
        this.accountId = accountId;
    }

    public static TDGAAccount SetAccount(string accountId)
    {
        Debug.Log("TalkingData SetAccount " + accountId);
        return new TDGAAccount(accountId);
    }

    public void SetLevel(int level)
    {
        Debug.Log("TalkingData SetLevel " + accountId + " " + level);
    }
}

public static class TDGAMission
{
    public static void OnCompleted(string missionId)
    {
        Debug.Log("TalkingData OnCompleted " + missionId);
    }

    public static void OnFailed(string missionId, string cause)
    {
        Debug.Log("TalkingData OnFailed " + missionId + " " + cause);
    }
}

public static class TDGAVirtualCurrency
{
    public static void OnChargeRequest(string orderId, string iapId, double currencyAmount, string currencyType, double virtualCurrencyAmount, string paymentType)
    {
        Debug.Log("TalkingData OnChargeRequest " + orderId + " " + iapId + " " + currencyAmount + " " + currencyType + " " + virtualCurrencyAmount + " " + paymentType);
    }

    public static void OnChargeSuccess(string orderId)
    {
        Debug.Log("TalkingData OnChargeSuccess " + orderId);
    }

    public static void OnReward(double virtualCurrencyAmount, string reason)
    {
        Debug.Log("TalkingData OnReward " + virtualCurrencyAmount + " " + reason);
    }
}
