/*
 * Connects one level to the rest of the game. The constructor loads the current level's prefab and
 * MainUI and subscribes to their events. MainUI buttons open hint, setting, shop, help, video and
 * offer windows; every buy button in them ends in RECHARGE_START_N, and coin spending goes through
 * RechargeProxy.CostMoney. Level events become backpack calls and notifications. The result event
 * records the outcome in ChapterProxy and then shows the next entry of GameConfig.showSequence.
 * Incoming notifications for drops, rewards, money and purchase results are passed on to the level
 * and MainUI, and OnRemove destroys what the constructor and the buttons created.
 */
using System.Collections.Generic;
using PureMVC.Interfaces;
using PureMVC.Patterns;
using UnityEngine;

/// <summary>
/// 关卡界面中介：builds the level object and MainUI, relays the level's events to the backpack and the
/// proxies, and leaves the level through EXIT_LEVEL_VIEW_N.
/// </summary>
public class LevelViewMediator : Mediator
{
    public const string MEDIATOR_NAME = "LevelViewMediator";

    /// <summary>
    /// 没有下一关; LevelCommand sends it under the same name.
    /// </summary>
    public const string NO_NEXT_LEVEL_N = "NO_NEXT_LEVEL_N";

    /// <summary>
    /// Created in the constructor and destroyed in OnRemove; OnStartEvent hands the same instance
    /// to the level's BaseLogic.
    /// </summary>
    private MainUI m_mainUI;

    // The windows this screen opened; those still open go with the level.
    private LevelHintWindow m_hintWindow;
    /// <summary>
    /// Each field holds only the most recent window of its kind, because opening another window of
    /// that kind overwrites it, so Close can reach only that last one.
    /// </summary>
    private SettingWindow m_settingWindow;
    private ShopWindow m_shopWindow;
    private ShenMiWindow m_shenMiWindow;
    private GaoShouWindow m_gaoShouWindow;
    private HelpWindow m_helpWindow;
    private BuyADWindow m_buyADWindow;
    private BuChongWindow m_buChongWindow;
    private XinShouWindow m_xinShouWindow;

    /// <summary>
    /// The level object is in world space with no parent; MainUI goes under the canvas.
    /// </summary>
    public LevelViewMediator() : base(MEDIATOR_NAME)
    {
        // LevelProxy must already hold the current LevelVO; levelData.id names both the folder and
        // the prefab, so id 3 loads Resources path "Level/3/3".
        LevelData levelData = (Facade.RetrieveProxy(LevelProxy.PROXY_NAME) as LevelProxy).curLevelVO.levelData;
        // LevelView is added at run time; the view setter stores it as the Mediator's
        // ViewComponent, which the view getter casts back.
        view = GameManager.instance.Instantiate(Resources.Load<GameObject>("Level/" + levelData.id + "/" + levelData.id), null, true).AddComponent<LevelView>();
        // Set before any handler is attached, because OnStartEvent reads this levelData's item
        // dictionaries.
        view.levelData = levelData;
        m_mainUI = GameManager.instance.Instantiate(Resources.Load<GameObject>("UI/Level/MainUI/MainUI"), DisplayManager.canvas.transform, true).AddComponent<MainUI>();

        view.onStartEvent += OnStartEvent;
        view.onItemHandler += OnItemHandler;
        view.onLevelStateChangeEvent += OnLevelStateChangeEvent;
        view.onLevelResultEvent += OnLevelResultEvent;
        view.onResultWindowEvent += OnResultWindowEvent;
        m_mainUI.onBtnClickEvent += OnMainUIBtnClick;
        // The balance is shown once here; later changes come in as MONEY_UPDATE_N through
        // HandleNotification.
        m_mainUI.UpdateMoneyView(rechargeProxy.money);
        ShowBuyBtns();
    }

    /// <summary>
    /// Looked up through Facade on every access instead of being cached.
    /// </summary>
    RechargeProxy rechargeProxy
    {
        get { return Facade.RetrieveProxy(RechargeProxy.P_NAME) as RechargeProxy; }
    }

    /// <summary>
    /// The offers MainUI shows while they can still be bought; remove-ads also shows the banner.
    /// </summary>
    void ShowBuyBtns()
    {
        foreach (RechargeType type in new RechargeType[] { RechargeType.GaoShou, RechargeType.GongLue, RechargeType.Jump })
        {
            // Only the first RechargeData of each type is offered, so each type's list must have
            // at least one entry or [0] throws.
            m_mainUI.ShowBuyBtn(RechargeConfig.instance.GetRechargeByType(type)[0], rechargeProxy.CanDoRecharge(type));
        }
    }

    /// <summary>
    /// Dispatches on the name MainUI reports; a name that is not listed does nothing.
    /// </summary>
    void OnMainUIBtnClick(string btnName)
    {
        switch (btnName)
        {
            case "TiShiBtn":
                m_hintWindow = BaseWindow.Open<LevelHintWindow>(LevelHintWindow.PB_PATH);
                m_hintWindow.levelVO = (Facade.RetrieveProxy(LevelProxy.PROXY_NAME) as LevelProxy).curLevelVO;
                m_hintWindow.onBtnClickEvent += OnHintBtnClick;
                break;
            case "TiaoGuoBtn":
                // If CostMoney returns true the level exits with "jump"; if it returns false the
                // coin offer opens and the level stays.
                if (rechargeProxy.CostMoney(GameConfig.jumpLevelCost))
                {
                    SendNotification(LevelCommand.EXIT_LEVEL_VIEW_N, "jump");
                }
                else
                {
                    OpenBuChongWindow();
                }
                break;
            case "JinBiBtn":
                OpenShopWindow();
                break;
            case "GaoShouBtn":
                OpenGaoShouWindow();
                break;
            case "HelpBtn":
                OpenHelpWindow();
                break;
            case "BuyADBtn":
                m_buyADWindow = BaseWindow.Open<BuyADWindow>(BuyADWindow.PB_PATH);
                m_buyADWindow.onBuyClickEvent += OnBuyClick;
                break;
            case "ShenMiBtn":
                OpenADWindow();
                break;
            case "SettingBtn":
                m_settingWindow = BaseWindow.Open<SettingWindow>(SettingWindow.PB_PATH);
                m_settingWindow.onBtnClickEvent += OnSettingBtnClick;
                break;
        }
    }

    /// <summary>
    /// MoneyBtn unlocks the hint of the tab for its coins, or offers coins when they are too few.
    /// </summary>
    void OnHintBtnClick(string btnName, int index)
    {
        if (btnName == "MoneyBtn")
        {
            // index is both the position in GameConfig.hintCostArr and the hint to unlock, so
            // index 1 charges hintCostArr[1] and unlocks hint 1; an index past the array throws.
            if (rechargeProxy.CostMoney(GameConfig.hintCostArr[index]))
            {
                LevelProxy levelProxy = Facade.RetrieveProxy(LevelProxy.PROXY_NAME) as LevelProxy;
                levelProxy.UnLockHint(index);
                // Refreshes the open window so the newly unlocked hint shows without reopening it.
                m_hintWindow.UpdateView(levelProxy.curLevelVO);
            }
            else
            {
                OpenBuChongWindow();
            }
        }
        else if (btnName == "HelpBtn")
        {
            OpenHelpWindow();
        }
    }

    void OnSettingBtnClick(string btnName)
    {
        if (btnName == "BackBtn")
        {
            // Takes the same exit route as "jump" and the result window's states, only with
            // "return" as the body.
            SendNotification(LevelCommand.EXIT_LEVEL_VIEW_N, "return");
        }
        else if (btnName == "MusicBtn")
        {
            (Facade.RetrieveProxy(StorageProxy.P_NAME) as StorageProxy).SetVolume(SoundManager.instance.musicVolume);
        }
        else if (btnName == "MoneyBtn")
        {
            OpenShopWindow();
        }
    }

    /// <summary>
    /// Purchases in the shop go through OnBuyClick, and its video button runs OpenADWindow with the
    /// same ShenMiBtn state check as MainUI's.
    /// </summary>
    void OpenShopWindow()
    {
        m_shopWindow = BaseWindow.Open<ShopWindow>(ShopWindow.PB_PATH);
        m_shopWindow.onBuyClickEvent += OnBuyClick;
        m_shopWindow.onADClickEvent += OpenADWindow;
    }

    void OpenGaoShouWindow()
    {
        m_gaoShouWindow = BaseWindow.Open<GaoShouWindow>(GaoShouWindow.PB_PATH);
        m_gaoShouWindow.onBuyClickEvent += OnBuyClick;
    }

    void OpenBuChongWindow()
    {
        m_buChongWindow = BaseWindow.Open<BuChongWindow>(BuChongWindow.PB_PATH);
        m_buChongWindow.onBuyClickEvent += OnBuyClick;
    }

    void OpenHelpWindow()
    {
        m_helpWindow = BaseWindow.Open<HelpWindow>(HelpWindow.PB_PATH);
        m_helpWindow.onBuyClickEvent += OnBuyClick;
    }

    /// <summary>
    /// Free coins by video, as on the chapter map: only while ShenMiBtn's state is "normal".
    /// </summary>
    void OpenADWindow()
    {
        // "no_fill" gives an alert, "normal" opens the video window, and any other state does
        // nothing.
        string state = m_mainUI.ShenMiBtn.GetComponent<ShenMiButton>().state;
        if (state == "no_fill")
        {
            AlertWindow.Open("小视频正在准备，供应商延迟，请稍后重试", null, null);
        }
        else if (state == "normal")
        {
            m_shenMiWindow = BaseWindow.Open<ShenMiWindow>(ShenMiWindow.PB_PATH);
            m_shenMiWindow.type = "Video";
            m_shenMiWindow.playType = "mfjb";
            // rechargeProxy is read once, at subscription, so the reward goes to the RechargeProxy
            // instance registered at that moment.
            m_shenMiWindow.onAdSuccessShownEvent += rechargeProxy.GetADReward;
            m_shenMiWindow.onCloseBtnClickEvent += () =>
            {
                // Passes SDKManager's current countdown to MainUI's countdown handler, as if the
                // SDK had raised it.
                m_mainUI.SDKManager_instance_onCountdownEvent(SDKManager.instance.countdown);
            };
        }
    }

    void OnBuyClick(RechargeData rechargeData)
    {
        // The purchase is carried out by whatever listens for RECHARGE_START_N; the outcome comes
        // back as ON_RECHARGE_RESULT_N.
        SendNotification("RECHARGE_START_N", rechargeData);
    }

    /// <summary>
    /// Raised from BaseLogic.Init: the level gets MainUI and its first items, then the backpack opens and
    /// shows them.
    /// </summary>
    void OnStartEvent()
    {
        // BaseLogic gets MainUI before the first items are added.
        view.baseLogic.m_mainUI = m_mainUI;
        BackpackProxy backpackProxy = Facade.RetrieveProxy(BackpackProxy.PROXY_NAME) as BackpackProxy;
        // firstItemDic maps item id to a number, and each id must be a key in allItemDic or the
        // lookup throws; an entry with value 2 adds one ItemVO built with 2.
        foreach (KeyValuePair<string, int> kvp in view.levelData.firstItemDic)
        {
            backpackProxy.AddItem(new ItemVO(view.levelData.allItemDic[kvp.Key], kvp.Value));
        }
        // The backpack opens into MainUI's itemPanel only after the items are in the proxy, so it
        // can show them at once.
        SendNotification(BackpackCommand.OPEN_BACKPACK_VIEW_N, m_mainUI.itemPanel);
    }

    /// <summary>
    /// Only "AddItem" and "UseItem" have an effect; num is used only when using an item.
    /// </summary>
    void OnItemHandler(ItemVO itemVO, string type, int num = 1)
    {
        BackpackProxy backpackProxy = Facade.RetrieveProxy(BackpackProxy.PROXY_NAME) as BackpackProxy;
        if (type == "AddItem")
        {
            backpackProxy.AddItem(itemVO);
        }
        else if (type == "UseItem")
        {
            backpackProxy.UseItem(itemVO.itemId, num);
        }
    }

    void OnLevelStateChangeEvent(BaseLogic.LevelState levelState)
    {
        // Passed on with the state as the body; nothing in this file listens for it.
        SendNotification("LEVEL_STATE_CHANGE_N", levelState);
    }

    void OnLevelResultEvent(bool value)
    {
        LevelVO levelVO = (Facade.RetrieveProxy(LevelProxy.PROXY_NAME) as LevelProxy).curLevelVO;
        ChapterProxy chapterProxy = Facade.RetrieveProxy(ChapterProxy.P_NAME) as ChapterProxy;
        // Only the first element of the returned array is used, as the reward shown in the level's
        // result window.
        int[] result = chapterProxy.LevelResult(levelVO, value);
        view.levelResultWindow.ShowReward(result[0]);
        // showSequenceIndex lives in ChapterProxy, so it carries over between levels. Each result
        // shows one entry and advances the index. With four entries, the first four results show
        // entries 0 to 3 and later results show nothing.
        if (chapterProxy.showSequenceIndex < GameConfig.showSequence.Length)
        {
            ShowNext(GameConfig.showSequence[chapterProxy.showSequenceIndex++]);
        }
    }

    /// <summary>
    /// One step of GameConfig.showSequence: an interstitial while ads are not removed, the coin offer, or an
    /// offer that can still be bought.
    /// </summary>
    void ShowNext(string entry)
    {
        // An entry whose condition fails is skipped without moving on to the next one; "BC" always
        // opens, and an unknown entry does nothing.
        if (entry == "AD" && rechargeProxy.CanDoRecharge(RechargeType.Jump) && SDKManager.instance.IsInterstitialLoaded())
        {
            SDKManager.instance.ShowInterstitialAd();
        }
        else if (entry == "BC")
        {
            OpenBuChongWindow();
        }
        else if (entry == "GL" && rechargeProxy.CanDoRecharge(RechargeType.GongLue))
        {
            OpenHelpWindow();
        }
        else if (entry == "XS" && rechargeProxy.CanDoRecharge(RechargeType.XinShou))
        {
            m_xinShouWindow = BaseWindow.Open<XinShouWindow>(XinShouWindow.PB_PATH);
            m_xinShouWindow.onBuyClickEvent += OnBuyClick;
        }
        else if (entry == "GS" && rechargeProxy.CanDoRecharge(RechargeType.GaoShou))
        {
            OpenGaoShouWindow();
        }
    }

    void OnResultWindowEvent(string state)
    {
        // The result window's state string is passed on unchanged as the exit reason.
        SendNotification(LevelCommand.EXIT_LEVEL_VIEW_N, state);
    }

    /// <summary>
    /// Only these four names reach HandleNotification.
    /// </summary>
    public override IList<string> ListNotificationInterests()
    {
        List<string> notifications = new List<string>();
        notifications.Add(BackpackViewMediator.ON_ITEM_DRAG_ENDED);
        notifications.Add(BackpackViewMediator.ON_ITEM_REWARD_N);
        notifications.Add(RechargeProxy.MONEY_UPDATE_N);
        notifications.Add(RechargeProxy.ON_RECHARGE_RESULT_N);
        return notifications;
    }

    /// <summary>
    /// A drop that hit something is either used by the level or flies back to its slot.
    /// </summary>
    public override void HandleNotification(INotification notification)
    {
        string name = notification.Name;
        object body = notification.Body;
        if (name == BackpackViewMediator.ON_ITEM_DRAG_ENDED)
        {
            // body must be an object[] whose [0] is the List<GameObject> given to OnItemDragEnded
            // and whose [1] is the dragged GameObject; its UIDragItem supplies the item id.
            object[] arr = body as object[];
            GameObject dragTarget = arr[1] as GameObject;
            BackpackProxy backpackProxy = Facade.RetrieveProxy(BackpackProxy.PROXY_NAME) as BackpackProxy;
            if (view.baseLogic.OnItemDragEnded(arr[0] as List<GameObject>, dragTarget))
            {
                // UseItem gets only the item id here, while OnItemHandler passes a count.
                backpackProxy.UseItem(dragTarget.GetComponent<UIDragItem>().itemVO.itemId);
            }
            else
            {
                backpackProxy.NoUseItem();
            }
        }
        else if (name == BackpackViewMediator.ON_ITEM_REWARD_N)
        {
            view.baseLogic.OnItemReward(body as ItemVO);
        }
        else if (name == RechargeProxy.MONEY_UPDATE_N)
        {
            // body must be a boxed int, or the cast throws.
            m_mainUI.UpdateMoneyView((int)body);
        }
        else if (name == RechargeProxy.ON_RECHARGE_RESULT_N && (string)(body as object[])[1] == "success")
        {
            // A failed purchase leaves the offer open for another try.
            Close(m_gaoShouWindow, m_helpWindow, m_buyADWindow, m_buChongWindow, m_xinShouWindow);
            // After a successful purchase the offer windows above are gone, while the hint,
            // setting, shop and video windows stay open, and the buy buttons are shown again
            // according to what can still be bought.
            ShowBuyBtns();
            if (m_hintWindow != null)
            {
                m_hintWindow.UpdateView((Facade.RetrieveProxy(LevelProxy.PROXY_NAME) as LevelProxy).curLevelVO);
            }
        }
    }

    /// <summary>
    /// Null entries are skipped, so windows that were never opened cause no error.
    /// </summary>
    static void Close(params BaseWindow[] windows)
    {
        foreach (BaseWindow window in windows)
        {
            if (window != null)
            {
                window.Dispose();
            }
        }
    }

    /// <summary>
    /// The backpack is already closed by LevelCommand; the level, its result window, MainUI, the
    /// windows this screen opened and the level's tooltips go.
    /// </summary>
    public override void OnRemove()
    {
        // Disposes the level first, then MainUI and the windows, then the level's tooltips.
        view.Dispose();
        Object.Destroy(m_mainUI.gameObject);
        Close(m_hintWindow, m_settingWindow, m_shopWindow, m_shenMiWindow, m_gaoShouWindow, m_helpWindow, m_buyADWindow, m_buChongWindow, m_xinShouWindow);
        ToolTip.Instance.RemoveAllTipsByLevel();
    }

    LevelView view
    {
        // Gives null if ViewComponent is not a LevelView.
        get { return (ViewComponent as LevelView); }
        set { ViewComponent = value; }
    }
}
