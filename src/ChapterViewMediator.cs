/*
 * Mediates the chapter screen. On construction it creates the ChapterView, fills it from
 * ChapterProxy and RechargeProxy, and subscribes to its events. Level picks and the introduce
 * button leave the screen through EXIT_CHAPTER_VIEW_N followed by an enter notification. Purchase
 * windows send RECHARGE_START_N. Later MONEY_UPDATE_N and ON_RECHARGE_RESULT_N notifications
 * refresh the coin display, close any open purchase windows and update the recharge buttons.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using PureMVC.Patterns;

public class ChapterViewMediator : Mediator
{
    public const string MEDIATOR_NAME = "ChapterViewMediator";

    ChapterProxy m_chapterProxy;

    /// <summary>
    /// An optional levelVO makes the screen open that level's info window right away; null shows
    /// the plain chapter list.
    /// </summary>
    public ChapterViewMediator(LevelVO levelVO = null) : base(MEDIATOR_NAME)
    {
        m_chapterProxy = Facade.RetrieveProxy("ChapterProxy") as ChapterProxy;
        view = GameManager.instance.Instantiate(Resources.Load<GameObject>("UI/Chapter/Chapter"), DisplayManager.canvas.transform,true).GetComponent<ChapterView>();
        
        view.levelVOList = new List<LevelVO>();
        // Levels of type "normal" form the tile list in proxy order; any other type is stored as
        // guideLevelVO, so if several exist the last one wins.
        for (int i = 0; i < m_chapterProxy.levelVOList.Count; i++)
        {
            if (m_chapterProxy.levelVOList[i].levelData.type == "normal")
            {
                view.levelVOList.Add(m_chapterProxy.levelVOList[i]);
                
            }
            else
            {
                view.guideLevelVO = m_chapterProxy.levelVOList[i];
            }
            
        }

        view.money = (Facade.RetrieveProxy("RechargeProxy") as RechargeProxy).money;

        view.onLevelChooseEvent += OnLevelChooseEvent;
        view.onAdSuccessShownEvent += OnAdSuccessShownEvent;

        if (levelVO != null)
        {
            view.OpenLevelInfoWindow(levelVO);
        }
        
        // Each flag comes from RechargeProxy.CanDoRecharge for that recharge type, read once at
        // construction; HandleNotification later updates them through ShowGaoShou and ShowGongLue.
        view.isGaoShouCanRecharge =
            (Facade.RetrieveProxy("RechargeProxy") as RechargeProxy).CanDoRecharge(RechargeType.GaoShou);

        view.isGongLueCanRecharge =
            (Facade.RetrieveProxy("RechargeProxy") as RechargeProxy).CanDoRecharge(RechargeType.GongLue);

        view.onBtnClickEvent += View_onBtnClickEvent;
    }

    /// <summary>
    /// Routes toolbar button names; any name not listed is ignored.
    /// </summary>
    private void View_onBtnClickEvent(string btnName)
    {
        switch (btnName)
        {
            case "GaoShouBtn":
                // The window is kept on the view so a successful recharge result can dispose it;
                // the shop window is kept only in a local.
                view.gaoShouWindow = BaseWindow.Open<GaoShouWindow>(GaoShouWindow.PB_PATH);
                view.gaoShouWindow.onBuyClickEvent += (rechargeData) =>
                {
                    SendNotification("RECHARGE_START_N", rechargeData);
                };
                break;
            case "JinBiBtn":
                var shopWindow = BaseWindow.Open<ShopWindow>(ShopWindow.PB_PATH);
                shopWindow.onBuyClickEvent += (rechargeData) =>
                {
                    SendNotification("RECHARGE_START_N", rechargeData);
                };
                shopWindow.onADClickEvent+=() =>
                {
                    view.OpenADWindow();
                };
                break;
            case "HelpBtn":
                view.helpWindow = BaseWindow.Open<HelpWindow>(HelpWindow.PB_PATH);
                view.helpWindow.onBuyClickEvent += (rechargeData) =>
                {
                    SendNotification("RECHARGE_START_N", rechargeData);
                };
                break;
            case "JsjsBtn":
                // The exit notification is sent before the enter one so this mediator is removed
                // before the introduce screen is built.
                SendNotification("EXIT_CHAPTER_VIEW_N");
                SendNotification("ENTER_INTRODUCE_VIEW_N", "FromChapter");
                break;
            case "XsjcBtn":
                // The tutorial button reuses the normal level-choose path, with the guide level
                // taken from ChapterProxy rather than from the view.
                OnLevelChooseEvent(m_chapterProxy.guideLevelVO);
                break;
        }
    }

    private void OnLevelChooseEvent(LevelVO levelVO)
    {
        SendNotification("EXIT_CHAPTER_VIEW_N");
        SendNotification("ENTER_LEVEL_VIEW_N", levelVO);
    }

    private void OnAdSuccessShownEvent()
    {
        (Facade.RetrieveProxy("RechargeProxy") as RechargeProxy).GetADReward();
    }

    public override void OnRemove()
    {
        // Removing the mediator destroys the whole chapter view object.
        Object.Destroy(view.gameObject);
    }

    public override IList<string> ListNotificationInterests()
    {
        List<string> notificationList = new List<string>();
        notificationList.Add("MONEY_UPDATE_N");
        notificationList.Add("ON_RECHARGE_RESULT_N");
        return notificationList;
    }

    public override void HandleNotification(PureMVC.Interfaces.INotification notification)
    {
        var type = notification.Name;
        var body = notification.Body;
        if (type == "MONEY_UPDATE_N")
        {
            // The body is unboxed as an int, so MONEY_UPDATE_N must carry an int.
            view.UpdateMoneyView((int) body);
        }
        else if (type == "ON_RECHARGE_RESULT_N")
        {
            // The body is expected to be an object array whose second element is the result
            // string; only "success" triggers a refresh.
            object[] arr = body as object[];
            string result = (string) arr[1];
            if (result == "success")
            {
                // Each stored window is disposed and cleared, so a repeated result finds null and
                // skips it.
                if (view.gaoShouWindow != null)
                {
                    view.gaoShouWindow.Dispose();
                    view.gaoShouWindow = null;
                }
                if (view.helpWindow != null)
                {
                    view.helpWindow.Dispose();
                    view.helpWindow = null;
                }
                view.ShowGaoShou((Facade.RetrieveProxy("RechargeProxy") as RechargeProxy).CanDoRecharge(RechargeType.GaoShou));
                view.ShowGongLue((Facade.RetrieveProxy("RechargeProxy") as RechargeProxy).CanDoRecharge(RechargeType.GongLue));
            }
        }
    }

    public ChapterView view
    {
        get { return (ViewComponent as ChapterView); }
        set { ViewComponent = value; }
    }
}
