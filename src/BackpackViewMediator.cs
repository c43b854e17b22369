/*
 * Connects a BackpackView to the rest of the app through PureMVC. The constructor adds the view to
 * the given panel, gives it the proxy's item dictionary and subscribes to its events. View events
 * go back out as notifications, and incoming item and level-state notifications become calls on
 * the view, which is stored in the mediator's ViewComponent.
 */
using UnityEngine;
using System.Collections;
using PureMVC.Interfaces;
using PureMVC.Patterns;
using DG.Tweening;
using UnityEngine.UI;
using System.Collections.Generic;

public class BackpackViewMediator : Mediator, IMediator
{

    public const string MEDIATOR_NAME = "BackpackViewMediator";

    public const string ON_ITEM_DRAG_ENDED = "ON_ITEM_DRAG_ENDED";
    public const string ON_ITEM_REWARD_N = "ON_ITEM_REWARD_N";

    private BackpackProxy backpackProxy;

    public BackpackViewMediator(RectTransform itemPanel)
		: base(BackpackViewMediator.MEDIATOR_NAME)
	{
        // BackpackProxy must already be registered, because its itemsDic is read right after the
        // view is added.
        backpackProxy = Facade.RetrieveProxy("BackpackProxy") as BackpackProxy;

        // The setter stores the view in ViewComponent, and the getter used on the next line reads
        // it back from there.
        backpackView = itemPanel.gameObject.AddComponent<BackpackView>();
        // The view gets the same dictionary reference, not a copy, so changes the proxy makes to
        // it show in the view.
        backpackView.itemsDic = backpackProxy.itemsDic;

        backpackView.onStartEvent += OnStartEvent;
        backpackView.onItemDragEndedEvent += OnItemDragEndedEvent;
        backpackView.onItemRewardEvent += OnItemRewardEvent;

    }

    public void OnStartEvent()
    {

        backpackView.UpdateView();
    }

    public void OnItemDragEndedEvent(List<GameObject> colliderList, GameObject dragTarget)
    {
        // Listeners receive a two-element object array with the collided objects first and the
        // dragged object second.
        Facade.SendNotification(ON_ITEM_DRAG_ENDED, new object[] { colliderList, dragTarget });
    }

    public void OnItemRewardEvent(ItemVO itemVO)
    {
        backpackView.UpdateSlotView(itemVO);
        // The slot is refreshed before listeners hear about the reward.
        SendNotification(ON_ITEM_REWARD_N, itemVO);
    }

    public override IList<string> ListNotificationInterests()
    {
        List<string> list = new List<string>();
        list.Add("ON_ADD_ITEM_N");
        list.Add("ON_USE_ITEM_N");
        list.Add("ON_NO_USE_ITEM_N");
        list.Add("LEVEL_STATE_CHANGE_N");
        return list;
    }
    public override void HandleNotification(INotification notification)
    {
        string name = notification.Name;
        object body = notification.Body;
        switch (name)
        {
            case "ON_ADD_ITEM_N":
                backpackView.RewardItem(body as ItemVO);
                break;
            case "ON_USE_ITEM_N":
                backpackView.OnItemHandle(true);
                backpackView.UpdateSlotView(body as ItemVO);
                break;
            case "ON_NO_USE_ITEM_N":
                backpackView.OnItemHandle(false);
                break;
            case "LEVEL_STATE_CHANGE_N":
                // Unboxing requires the body to be a LevelState; interaction stays enabled only in
                // the Gaming state.
                if ((BaseLogic.LevelState)body == BaseLogic.LevelState.Gaming)
                {
                    backpackView.allowInteractive = true;
                }
                else
                {
                    backpackView.allowInteractive = false;
                }
                break;
            default:
                break;
        }
    }

    public BackpackView backpackView
	{
		get { return ViewComponent as BackpackView; }
		set { this.ViewComponent = value; }
	}

}
