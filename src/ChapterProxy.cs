/*
 * Holds per-level progress for the chapter. Init builds one LevelVO per save entry, joins it with
 * its config data, and stores it in two places: a list sorted by config index and a dictionary by
 * id that every LevelVO shares, so isOpen can find its predecessor. LevelResult records a win or
 * loss, pays money on a first win, can unlock all hints after enough losses, saves, broadcasts the
 * totals and reports the highest finished level to the SDK account.
 */
using UnityEngine;
using PureMVC.Interfaces;
using PureMVC.Patterns;
using System.Collections.Generic;
using LitJson;

public class LevelVO
{

    public string id;

    public bool isFinish;

    public int[] hintArr = new int[3];

    public LevelData levelData;

    public Dictionary<string, LevelVO> levelVODic;

    /// <summary>
    /// A level is open when it has no predecessor (preLevelId "-1") or when its predecessor is
    /// finished. A predecessor id that is missing from levelVODic makes the indexer throw.
    /// </summary>
    public bool isOpen
    {
        get
        {
            LevelVO lastLevelVO = null;
            if (levelData.preLevelId == "-1")
            {
                lastLevelVO = null;
            }
            else
            {
                lastLevelVO = levelVODic[levelData.preLevelId];
            }

            if (lastLevelVO == null || lastLevelVO.isFinish)
            {
                return true;
            }
            else
            {
                return false;
            }
        }
    }
}

public class ChapterProxy : Proxy, IProxy
{
    public const string P_NAME = "ChapterProxy";

    public const string ON_LEVEL_RESULT_SUCCESS = "ON_LEVEL_RESULT_SUCCESS";

    public List<LevelVO> levelVOList;

    public Dictionary<string, LevelVO> levelVODic;

    public int winTimes;
    public int loseTimes;

    public int showSequenceIndex;

    public LevelVO guideLevelVO;

    public ChapterProxy()
        : base(ChapterProxy.P_NAME)
    {
        levelVOList = new List<LevelVO>();
        levelVODic = new Dictionary<string, LevelVO>();
    }

    public void Init(List<LevelSaveData> levelSDList)
    {
        for (int i = 0; i < levelSDList.Count; ++i)
        {
            LevelSaveData sd = levelSDList[i];

            //创建数据
            LevelVO levelVO = new LevelVO();
            levelVO.id = sd.id;
            levelVO.isFinish = sd.isFinish;
            // sd.hintArr must hold at most three entries, the fixed size of LevelVO.hintArr; a
            // shorter array leaves the remaining slots at zero.
            for (int j = 0; j < sd.hintArr.Length; ++j)
            {
                levelVO.hintArr[j] = sd.hintArr[j];
            }

            //关卡配置文件数据初始化
            levelVO.levelData = LevelConfig.instance.levelDataDic[levelVO.id];

            // Every LevelVO shares this one dictionary, so levels added later are still visible to
            // the isOpen of earlier ones.
            levelVO.levelVODic = levelVODic;

            //放到关卡列表最后一个
            levelVOList.Add(levelVO);
            // A duplicate id adds a second list entry, but the dictionary keeps only the later
            // one.
            levelVODic[levelVO.id] = levelVO;
            if (levelVO.levelData.type == "guide")
            {
                guideLevelVO = levelVO;
            }
        }

        // Sorted ascending by config index; equal indices compare as 0.
        levelVOList.Sort((LevelVO x, LevelVO y) =>
        {
            if (x.levelData.index > y.levelData.index)
            {
                return 1;
            }
            else
            {
                return x.levelData.index < y.levelData.index ? -1 : 0;
            }
        });
    }

    /// <summary>
    /// Returns {money, rg}. money is GameConfig.levelRewardMoney only on the first win of a level
    /// and 0 otherwise. rg is 1 only after a loss, once the saved lost count has reached
    /// GameConfig.rewardGLCount and a GongLue recharge is still allowed.
    /// </summary>
    public int[] LevelResult(LevelVO levelVO, bool value)
    {
        int money = 0;
        int rg = 0;
        if (value)
        {
            TDGAMission.OnCompleted(levelVO.levelData.id);
            // The win counts even on a replay; only a level not yet finished pays money, is marked
            // finished and triggers a save.
            winTimes++;

            //完成的时候才发钱
            if (levelVO.isFinish == false)
            {
                money = GameConfig.levelRewardMoney;

                levelVO.isFinish = true;

                RechargeProxy rProxy = Facade.RetrieveProxy("RechargeProxy") as RechargeProxy;
                rProxy.AddMoney(money);

                StorageProxy storageProxy = Facade.RetrieveProxy("StorageProxy") as StorageProxy;
                storageProxy.SaveGameData();
            }
        }
        else
        {

            TDGAMission.OnFailed(levelVO.levelData.id, "normal");
            loseTimes++;

            (Facade.RetrieveProxy("StorageProxy") as StorageProxy).gameSaveData.lostCount++;

            //攻略计数
            RechargeProxy rProxy = Facade.RetrieveProxy("RechargeProxy") as RechargeProxy;

            if ((Facade.RetrieveProxy("StorageProxy") as StorageProxy).gameSaveData.lostCount >= GameConfig.rewardGLCount
                && rProxy.CanDoRecharge(RechargeType.GongLue))
            {
                rg = 1;
                // Adds the first configured GongLue recharge entry to the proxy's list, then opens
                // every hint of every level.
                RechargeData rd = RechargeConfig.instance.GetRechargeByType(RechargeType.GongLue)[0];
                rProxy.rechargeDataList.Add(rd);

                ChapterProxy chapterProxy = Facade.RetrieveProxy(ChapterProxy.P_NAME) as ChapterProxy;
                chapterProxy.UnLockAllLevelHints();
            }

            StorageProxy storageProxy = Facade.RetrieveProxy("StorageProxy") as StorageProxy;
            storageProxy.SaveGameData();
        }
        // Sent after both outcomes, with the body {winTimes, loseTimes, won}.
        this.SendNotification(ON_LEVEL_RESULT_SUCCESS, new object[] { this.winTimes, this.loseTimes, value });

        //更新账号信息：等级
        int maxIndex = 0;
        for (int i = 0; i < levelVOList.Count; ++i)
        {
            if (levelVOList[i].isFinish == true)
            {
                // The list is sorted ascending by index, so the last finished entry holds the
                // highest finished index. For example, finished indices 1, 2 and 5 give 5 and a
                // reported level of 6; with none finished the level reported is 1.
                maxIndex = levelVOList[i].levelData.index;
            }
        }
        if (SDKManager.instance.account != null)
        {
            SDKManager.instance.account.SetLevel(maxIndex + 1);
        }

        return new int[] { money, rg };
    }

    //解锁所有提示
    public void UnLockAllLevelHints()
    {
        //解锁所有关卡所有提示
        for (int i = 0; i < levelVOList.Count; ++i)
        {
            for (int j = 0; j < levelVOList[i].hintArr.Length; ++j)
            {
                levelVOList[i].hintArr[j] = 1;
            }
        }

        //保存数据
        StorageProxy storageProxy = Facade.RetrieveProxy("StorageProxy") as StorageProxy;
        // The save runs once, after every slot of every level has been set.
        storageProxy.SaveGameData();
    }
}
