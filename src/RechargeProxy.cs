/*
 * Keeps the player's gold and the list of purchased recharge entries, and runs payments through
 * SDKManager. StartRecharge uses the entry that RechargeCommand stored in rechargeData. On success
 * it grants gold, applies type effects, records the purchase and saves. Every outcome ends with
 * ON_RECHARGE_RESULT_N. Gold changes go through AddMoney or CostMoney, which announce
 * MONEY_UPDATE_N. StorageProxy builds and initialises this proxy and later reads money and
 * rechargeDataList back when saving.
 */
using PureMVC.Patterns;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 充值管理代理
/// </summary>
public class RechargeProxy : Proxy
{
    public const string P_NAME = "RechargeProxy";

    public const string MONEY_UPDATE_N = "MONEY_UPDATE_N";

    public const string ON_RECHARGE_RESULT_N = "ON_RECHARGE_RESULT_N";

    public int money;

    /// <summary>
    /// This holds purchased entries, loaded from saved ids in Init and appended on each successful
    /// payment. SaveGameData writes their ids back.
    /// </summary>
    public List<RechargeData> rechargeDataList;

    //充值数据
    public RechargeData rechargeData;

    public RechargeProxy() : base(P_NAME)
    {
        // The share-reward command is registered as soon as this proxy exists, independent of any
        // recharge flow.
        Facade.RegisterCommand(RechargeCommand.SHARE_SUCCESS_N, typeof(RechargeCommand));

        rechargeDataList = new List<RechargeData>();
    }

    public void Init(int money, List<string> rechargeList)
    {
        this.money = money;
        for (int i = 0; i < rechargeList.Count; i++)
        {
            // Saved ids are resolved through the config dictionary, so an id missing from the
            // config throws.
            rechargeDataList.Add(RechargeConfig.instance.dataDic[rechargeList[i]]);
        }
    }

    public void StartRecharge(string rechargeChannel)
    {
        rechargeData.rechargeChannel = rechargeChannel;
        SDKManager.instance.StartRecharge(rechargeData, (type) =>
        {
            // The SDK result string decides the branch: "success" grants rewards, "cancel" is
            // silent, and anything else shows a failure alert.
            if (type == "success")
            {
                Debug.Log(rechargeData.id + ":success");
                rechargeDataList.Add(rechargeData);
                string content = "充值成功!";
                // All three give fields are summed. For example, give 100, firstGive 50 and
                // normalGive 0 grant 150 gold. A total of 0 adds no gold text.
                int getMoney = rechargeData.give + rechargeData.firstGive + rechargeData.normalGive;
                if (getMoney > 0)
                {
                    content += "获得" + getMoney + "金币。";
                    AddMoney(getMoney);
                }

                if (rechargeData.type == (int)RechargeType.GongLue)
                {
                    content += "所有关卡提示已解锁。";
                    (Facade.RetrieveProxy(ChapterProxy.P_NAME) as ChapterProxy).UnLockAllLevelHints();
                }
                else if (rechargeData.type == (int)RechargeType.Jump)
                {
                    content += "所有广告已屏蔽。";
                }
                AlertWindow.Open(content);
                // The reward amount and entry id are reported even when the amount is 0.
                TDGAVirtualCurrency.OnReward(getMoney, rechargeData.id);

                (Facade.RetrieveProxy(StorageProxy.P_NAME) as StorageProxy).SaveGameData();
            }
            else if (type != "cancel")
            {
                AlertWindow.Open("充值失败，请重新尝试！");
            }
            // This goes out for every outcome, cancel included, with the body new object[] {
            // entry, result }. RechargeViewMediator ends the flow on it, and LoginViewMediator
            // checks it for success.
            SendNotification(ON_RECHARGE_RESULT_N, new object[] { rechargeData, type });
        });
    }

    /// <summary>
    /// 是否能进行充值
    /// 一个类型的充值只能进行一次
    /// </summary>
    /// <param name="type"></param>
    /// <returns></returns>
    public bool CanDoRecharge(RechargeType type)
    {
        // Only the saved purchase list is checked, so a purchase counts here once SaveGameData has
        // rebuilt that list.
        List<string> rechargeList = (Facade.RetrieveProxy(StorageProxy.P_NAME) as StorageProxy).gameSaveData.rechargeList;
        RechargeData rechargeData = null;
        for (int i = 0; i < rechargeList.Count; i++)
        {
            rechargeData = RechargeConfig.instance.dataDic[rechargeList[i]];
            if (rechargeData.type == (int)type)
            {
                // The first saved entry of this type decides the result, through the config's
                // isConsume for the type. A type never bought returns true.
                return RechargeConfig.instance.isConsume(type);
            }
        }
        return true;
    }

    public void AddMoney(int value)
    {
        // There is no upper bound, and every change is announced with the new total.
        money += value;
        SendNotification(MONEY_UPDATE_N, money);
    }

    public bool CostMoney(int value)
    {
        // If gold is short, nothing changes and false is returned. For example, with 20 gold a
        // cost of 30 fails and the 20 stays.
        if (this.money >= value)
        {
            this.money -= value;
            SendNotification(MONEY_UPDATE_N, money);
            return true;
        }
        return false;
    }

    public void GetADReward()
    {
        this.AddMoney(GameConfig.rewardedVideoMoney);
        (Facade.RetrieveProxy(StorageProxy.P_NAME) as StorageProxy).SaveGameData();
        AlertWindow.Open("恭喜您获得" + GameConfig.rewardedVideoMoney + "金币！");
    }

    public void GetShareReward()
    {
        // The share reward is limited per calendar day. The current time and the saved last-share
        // time are both turned into dates.
        int time = GameLib.Util.GetUnixTimestamp();

        System.DateTime nowTime = GameLib.Util.getTime(time.ToString());
        int saveTime = (Facade.RetrieveProxy(StorageProxy.P_NAME) as StorageProxy).gameSaveData.lastShareTimestamp;
        // A saved value of -1 means the player has never shared, so now is taken as the first
        // share time.
        if (saveTime == -1)
            (Facade.RetrieveProxy(StorageProxy.P_NAME) as StorageProxy).gameSaveData.lastShareTimestamp = saveTime = time;
        System.DateTime saveTimeDate = GameLib.Util.getTime(saveTime.ToString());
        // A new day is detected when the month or day differs. The count then resets to 0 and the
        // saved time moves to now.
        if (saveTimeDate.Month != nowTime.Month || saveTimeDate.Day != nowTime.Day)
        {
            (Facade.RetrieveProxy(StorageProxy.P_NAME) as StorageProxy).gameSaveData.lastShareTimestamp = time;
            (Facade.RetrieveProxy(StorageProxy.P_NAME) as StorageProxy).gameSaveData.dayShareCount = 0;
        }

        // When the daily limit has been reached, the share grants nothing and shows no alert. For
        // example, with a limit of 3 the fourth share of a day is ignored.
        if ((Facade.RetrieveProxy(StorageProxy.P_NAME) as StorageProxy).gameSaveData.dayShareCount < GameConfig.shareMaxCount)
        {
            (Facade.RetrieveProxy(StorageProxy.P_NAME) as StorageProxy).gameSaveData.dayShareCount++;
            this.AddMoney(GameConfig.shareMoney);
            (Facade.RetrieveProxy(StorageProxy.P_NAME) as StorageProxy).SaveGameData();
            AlertWindow.Open("恭喜您获得" + GameConfig.shareMoney + "金币！");
        }
    }
}
