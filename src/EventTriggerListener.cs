/*
 * Forwards four pointer callbacks of Unity's EventTrigger to one delegate, tagging each with an
 * OnTriggerType so one handler, such as BackpackView's slot handler, can switch on the kind of
 * event.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class EventTriggerDelegate
{
	// 点击回调
	public delegate void OnTrigger (EventTriggerListener.OnTriggerType triggerType, PointerEventData eventData);
}

/// <summary>
/// 事件拾取监听器
/// </summary>

public class EventTriggerListener : EventTrigger
{
	public enum OnTriggerType
	{
		OnPointerClick = 1,
		OnBeginDrag = 2,
		OnDrag = 3,
		OnEndDrag = 4,
	}

	public EventTriggerDelegate.OnTrigger onTrigger;

	public override void OnPointerClick (PointerEventData eventData)
	{
		// With no handler set, the event is ignored.
		if (onTrigger != null) {
			onTrigger (OnTriggerType.OnPointerClick, eventData);
		}
	}

	public override void OnBeginDrag (PointerEventData eventData)
	{
		if (onTrigger != null) {
			onTrigger (OnTriggerType.OnBeginDrag, eventData);
		}
	}

	public override void OnDrag (PointerEventData eventData)
	{
		if (onTrigger != null) {
			onTrigger (OnTriggerType.OnDrag, eventData);
		}
	}

	public override void OnEndDrag (PointerEventData eventData)
	{
		if (onTrigger != null) {
			onTrigger (OnTriggerType.OnEndDrag, eventData);
		}
	}
}
