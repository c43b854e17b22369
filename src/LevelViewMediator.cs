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

    private MainUI m_mainUI;

    /// <summary>
    /// The level object is in world space with no parent; MainUI goes under the canvas.
    /// </summary>
    public LevelViewMediator() : base(MEDIATOR_NAME)
    {
        LevelData levelData = (Facade.RetrieveProxy(LevelProxy.PROXY_NAME) as LevelProxy).curLevelVO.levelData;
        view = GameManager.instance.Instantiate(Resources.Load<GameObject>("Level/" + levelData.id + "/" + levelData.id), null, true).AddComponent<LevelView>();
        view.levelData = levelData;
        m_mainUI = GameManager.instance.Instantiate(Resources.Load<GameObject>("UI/Level/MainUI/MainUI"), DisplayManager.canvas.transform, true).AddComponent<MainUI>();

        view.onStartEvent += OnStartEvent;
        view.onItemHandler += OnItemHandler;
        view.onLevelStateChangeEvent += OnLevelStateChangeEvent;
        view.onLevelResultEvent += OnLevelResultEvent;
        view.onResultWindowEvent += OnResultWindowEvent;
    }

    /// <summary>
    /// Raised from BaseLogic.Init: the level gets MainUI and its first items, then the backpack opens and
    /// shows them.
    /// </summary>
    void OnStartEvent()
    {
        view.baseLogic.m_mainUI = m_mainUI;
        BackpackProxy backpackProxy = Facade.RetrieveProxy(BackpackProxy.PROXY_NAME) as BackpackProxy;
        foreach (KeyValuePair<string, int> kvp in view.levelData.firstItemDic)
        {
            backpackProxy.AddItem(new ItemVO(view.levelData.allItemDic[kvp.Key], kvp.Value));
        }
        SendNotification(BackpackCommand.OPEN_BAKCPACK_VIEW_N, m_mainUI.itemPanel);
    }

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
        SendNotification("LEVEL_STATE_CHANGE_N", levelState);
    }

    void OnLevelResultEvent(bool value)
    {
        LevelVO levelVO = (Facade.RetrieveProxy(LevelProxy.PROXY_NAME) as LevelProxy).curLevelVO;
        int[] result = (Facade.RetrieveProxy(ChapterProxy.P_NAME) as ChapterProxy).LevelResult(levelVO, value);
        view.levelResultWindow.ShowReward(result[0]);
    }

    void OnResultWindowEvent(string state)
    {
        SendNotification(LevelCommand.EXIT_LEVEL_VIEW_N, state);
    }

    public override IList<string> ListNotificationInterests()
    {
        List<string> notifications = new List<string>();
        notifications.Add(BackpackViewMediator.ON_ITEM_DRAG_ENDED);
        notifications.Add(BackpackViewMediator.ON_ITEM_REWARD_N);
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
            object[] arr = body as object[];
            GameObject dragTarget = arr[1] as GameObject;
            BackpackProxy backpackProxy = Facade.RetrieveProxy(BackpackProxy.PROXY_NAME) as BackpackProxy;
            if (view.baseLogic.OnItemDragEnded(arr[0] as List<GameObject>, dragTarget))
            {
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
    }

    /// <summary>
    /// The backpack is already closed by LevelCommand; the level, its result window, MainUI and the
    /// level's tooltips go.
    /// </summary>
    public override void OnRemove()
    {
        view.Dispose();
        Object.Destroy(m_mainUI.gameObject);
        ToolTip.Instance.RemoveAllTipsByLevel();
    }

    LevelView view
    {
        get { return (ViewComponent as LevelView); }
        set { ViewComponent = value; }
    }
}
