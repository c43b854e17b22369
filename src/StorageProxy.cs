/*
 * Loads or creates the guest save and starts the game's model layer. The constructor restores the
 * volume, reads the JSON save or builds a new one, and creates and registers the level, chapter,
 * backpack and recharge proxies. It then initialises the chapter and recharge proxies from the
 * save and registers the commands for the screens and for recharge. Because of this, it must be
 * the first proxy constructed. SaveGameData pulls the live state back from ChapterProxy and
 * RechargeProxy and writes it under the save's userId.
 */
using PureMVC.Patterns;
using System.Collections.Generic;
using UnityEngine;

public class StorageProxy : Proxy
{
    public const string P_NAME = "StorageProxy";

    public GameSaveData gameSaveData;

    public float volume = 1.0f;

    public StorageProxy() : base(P_NAME)
    {
        string guestId = "GUEST";
        // The volume defaults to 1.0 and is written on the first run, and the stored value is used
        // from then on. Both music and sound use the same value.
        if (!PlayerPrefs.HasKey("volume"))
        {
            SetVolume(1.0f);
        }
        else
        {
            volume = PlayerPrefs.GetFloat("volume");
        }
        SoundManager.instance.SetMusicVolume(volume);
        SoundManager.instance.SetSoundVolume(volume);

        string saveJson = PlayerPrefs.GetString(guestId);
        // With no stored save, a new one is built with 30 gold and one entry per configured level,
        // and it is written at once.
        if (saveJson == string.Empty)
        {
            gameSaveData = new GameSaveData();
            gameSaveData.userId = guestId;
            gameSaveData.userName = "GUEST001";
            gameSaveData.money = 30;
            gameSaveData.createTime = GameLib.Util.GetUnixTimestamp();
            gameSaveData.isStepToLogin = false;

            LevelConfig levelConfig = LevelConfig.instance;
            foreach (KeyValuePair<string, LevelData> kvp in levelConfig.levelDataDic)
            {
                LevelData levelData = kvp.Value;
                LevelSaveData levelSaveData = new LevelSaveData();
                levelSaveData.id = levelData.id;
                levelSaveData.isFinish = false;
                // Each level gets three hint slots starting at 0. SaveGameData copies this many
                // values back from ChapterProxy.
                levelSaveData.hintArr = new int[3] { 0, 0, 0 };
                gameSaveData.levelList.Add(levelSaveData);
            }
            saveJson = JsonUtility.ToJson(gameSaveData);
            PlayerPrefs.SetString(guestId, saveJson);
        }
        else
        {
            gameSaveData = JsonUtility.FromJson<GameSaveData>(saveJson);
        }
        Debug.Log(saveJson);

        // These proxies are created only after gameSaveData exists, because the two Init calls
        // below feed them from it.
        LevelProxy levelProxy = new LevelProxy();
        ChapterProxy chapterProxy = new ChapterProxy();
        BackpackProxy backpackProxy = new BackpackProxy();
        // RechargeProxy's constructor also registers the share-reward command.
        RechargeProxy rechargeProxy = new RechargeProxy();

        Facade.RegisterProxy(levelProxy);
        Facade.RegisterProxy(chapterProxy);
        Facade.RegisterProxy(backpackProxy);
        Facade.RegisterProxy(rechargeProxy);
        chapterProxy.Init(gameSaveData.levelList);
        rechargeProxy.Init(gameSaveData.money, gameSaveData.rechargeList);

        Facade.RegisterCommand(SplashCommand.ENTER_SPLASH_VIEW_N, typeof(SplashCommand));
        Facade.RegisterCommand(IntroduceCommand.ENTER_INTRODUCE_VIEW_N, typeof(IntroduceCommand));
        Facade.RegisterCommand(LoginCommand.ENTER_LOGIN_VIEW_N, typeof(LoginCommand));
        Facade.RegisterCommand(ChapterCommand.ENTER_CHAPTER_VIEW_N, typeof(ChapterCommand));
        Facade.RegisterCommand(LevelCommand.ENTER_LEVEL_VIEW_N, typeof(LevelCommand));
        Facade.RegisterCommand(RechargeCommand.RECHARGE_START_N, typeof(RechargeCommand));
        Facade.RegisterCommand(RechargeCommand.RECHARGE_SDK_START_N, typeof(RechargeCommand));
    }

    public void SaveGameData()
    {
        // Gold is taken from RechargeProxy, which holds the live amount, not from the loaded save
        // value.
        gameSaveData.money = (Facade.RetrieveProxy(RechargeProxy.P_NAME) as RechargeProxy).money;
        ChapterProxy chapterProxy = Facade.RetrieveProxy(ChapterProxy.P_NAME) as ChapterProxy;
        LevelSaveData levelSaveData;
        for (int i = 0; i < gameSaveData.levelList.Count; i++)
        {
            levelSaveData = gameSaveData.levelList[i];
            // Each saved level is looked up by id in ChapterProxy, so a saved id that is not there
            // throws.
            levelSaveData.isFinish = chapterProxy.levelVODic[levelSaveData.id].isFinish;
            for (int j = 0; j < levelSaveData.hintArr.Length; j++)
            {
                levelSaveData.hintArr[j] = chapterProxy.levelVODic[levelSaveData.id].hintArr[j];
            }
        }
        RechargeProxy rechargeProxy = Facade.RetrieveProxy(RechargeProxy.P_NAME) as RechargeProxy;
        // The purchase list is rebuilt from scratch, so it always mirrors
        // RechargeProxy.rechargeDataList at save time.
        gameSaveData.rechargeList = new List<string>();
        for (int i=0;i<rechargeProxy.rechargeDataList.Count;i++)
        {
            gameSaveData.rechargeList.Add( rechargeProxy.rechargeDataList[i].id);
        }
        PlayerPrefs.SetString(gameSaveData.userId, JsonUtility.ToJson(gameSaveData));
    }

    /// <summary>
    /// 设置游戏音量
    /// </summary>
    /// <param name="value"></param>
    public void SetVolume(float value)
    {
        volume = value;
        // The value is stored in PlayerPrefs, and the constructor passes it to SoundManager on the
        // next start.
        PlayerPrefs.SetFloat("volume", volume);
    }

    /// <summary>
    /// 进入登录界面
    /// </summary>
    public void EnterLogin()
    {
        // The flag is set and saved only once, and after that later launches go from the splash
        // straight to login.
        if (!gameSaveData.isStepToLogin)
        {
            gameSaveData.isStepToLogin = true;
            SaveGameData();
        }
    }
}
