/*
 * Unity view for a five-slot backpack bar. Start prepares each slot with an ItemSlot and an item
 * container, then raises onStartEvent. A reward opens a RewardWindow whose callback flies the item
 * into its slot and then raises onItemRewardEvent. Dragging a filled slot spawns a UIDragItem that
 * follows the pointer; on release its colliders go to onItemDragEndedEvent, or the item flies
 * back. Slot contents come from itemsDic, which is assigned from outside.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

using Component;
using GameLib;

using DG.Tweening;

public class BackpackView : MonoBehaviour
{
	#region delegate
	public delegate void OnItemDragEndedDelegate (List<GameObject> colliderGameObject, GameObject dragTarget);

	public delegate void OnItemRewardDelegate (ItemVO itemVO);

	public delegate void OnStartDelegate ();

	public event OnStartDelegate onStartEvent;

	public event OnItemDragEndedDelegate onItemDragEndedEvent;

	public event OnItemRewardDelegate onItemRewardEvent;

	#endregion

	#region 

	// ItemSlotConatiner
	protected List<ItemSlot> itemSlotList;

	/// <summary>
	/// When false, OnItemSlotTrigger ignores every pointer event, so no drag can start or finish.
	/// </summary>
	public bool allowInteractive = true;

	/// <summary>
	/// The UIDragItem copy of the item being dragged; set when a drag begins, then destroyed or
	/// cleared through OnItemHandle.
	/// </summary>
	private GameObject m_dragTarget;

	public Dictionary<string, ItemVO> itemsDic;

	#endregion

	private void Start ()
	{
		itemSlotList = new List<ItemSlot> ();

		int totalCount = 5;

		// Slot count is fixed; the object needs children named itemSlot1 to itemSlot5, or
		// FindChild returns null and the line below throws.
		for (int i = 0; i < totalCount; i++) {

			ItemSlot itemSlot = transform.FindChild ("itemSlot" + (i + 1)).gameObject.AddComponent<ItemSlot> ();
			itemSlot.index = i;
            
			// add container
			GameObject itemContainer = GameManager.instance.Instantiate (Resources.Load<GameObject> ("UI/Item/ItemContainer"), itemSlot.transform);    

			// item event trigger
			EventTriggerListener containerListener = itemContainer.AddComponent<EventTriggerListener> ();
			containerListener.onTrigger = OnItemSlotTrigger;
			// hide empty item
			itemContainer.transform.FindChild ("ItemIcon").gameObject.SetActive (false);
			itemContainer.transform.FindChild ("ItemNumLb").gameObject.SetActive (false);
			itemSlotList.Add (itemSlot);
		}

		// Raised only after all slots exist, so handlers can fill them.
		onStartEvent ();
	}

	public void RewardItem (ItemVO itemVO)
	{
		GameObject rewardWindow = Object.Instantiate (Resources.Load<GameObject> ("UI/Backpack/RewardWindow"));

		RewardWindow rewardWindowComponent = rewardWindow.GetComponent<RewardWindow> ();
		rewardWindowComponent.itemVO = itemVO;
		rewardWindowComponent.onReward = OnItemReward;
	}

	// on collect rewardEffect, add product animation to item slot
	private void OnItemReward (ItemVO rewardItemVO, GameObject rewardItem)
	{  
		// Reuses the slot already holding this id, else the first empty one; if all five hold
		// other ids, nothing animates and no event is raised.
		ItemSlot itemTargetSlot = GetTargetSlot (rewardItemVO);
		if (itemTargetSlot != null) {

			// The slot takes the dictionary's object, not the reward's, so slot and proxy share
			// one instance; this throws if the id is not yet in itemsDic.
			itemTargetSlot.itemVO	= itemsDic [rewardItemVO.itemId];
			itemTargetSlot.itemVO.index = itemTargetSlot.index;

			rewardItem.transform.SetParent (DisplayManager.canvas.transform);
			float rewardScale = Component.Util.AdapterSize (rewardItem.transform as RectTransform, UIConfig.ITEM_SIZE);
			rewardItem.transform.localScale = new Vector3 (rewardScale, rewardScale, rewardScale);
                
			Tweener tweener = rewardItem.transform.DOLocalMove (GameLib.Util.UIWorldToScreenPoint (itemTargetSlot.transform), 0.8f);
			tweener.SetEase (Ease.OutExpo);
			// The event fires only after the 0.8 s flight ends.
			tweener.OnComplete (() => {  
				onItemRewardEvent (itemTargetSlot.itemVO);
				// destory my self
				Object.Destroy (rewardItem);
			});
		}
	}

	// when item trigger, create UIDragItem to show drag item animation
	private void OnItemSlotTrigger (EventTriggerListener.OnTriggerType triggerType, UnityEngine.EventSystems.PointerEventData eventData)
	{

		if (!allowInteractive) {
			return;
		}

		switch (triggerType) {

		case EventTriggerListener.OnTriggerType.OnPointerClick:

			break;
		case EventTriggerListener.OnTriggerType.OnBeginDrag:

			GameObject originGameObject = eventData.pointerEnter;
			// A drag starts only when the object under the pointer is a direct child of an
			// ItemSlot that holds an item.
			if (originGameObject != null && originGameObject.transform.parent.GetComponent<ItemSlot> () != null) {
			
				ItemVO itemVO = originGameObject.transform.parent.GetComponent<ItemSlot> ().itemVO;
				if (itemVO != null) {

					m_dragTarget = Object.Instantiate (Resources.Load<GameObject> ("UI/Item/UIDragItem")); 
					m_dragTarget.GetComponent<UIDragItem> ().itemVO = itemVO;
					m_dragTarget.GetComponent<UIDragItem> ().originGameObject = originGameObject;
					m_dragTarget.transform.SetParent (transform.parent.parent);
					m_dragTarget.transform.localPosition = GameLib.Util.UIWorldToScreenPoint (originGameObject.transform);
				}
			}

			break;
		case EventTriggerListener.OnTriggerType.OnDrag:

			if (eventData.pointerDrag != null && m_dragTarget != null) {
				m_dragTarget.transform.localPosition = GameLib.Util.UIScalePoint (eventData.position);
			}

			break;
		case EventTriggerListener.OnTriggerType.OnEndDrag:

			if (m_dragTarget != null) {

				List<GameObject> colliderList = m_dragTarget.GetComponent<UIDragItem> ().colliderList;
	               
				// An empty collider list means the item was dropped on nothing, so it returns to
				// its slot at once.
				if (colliderList.Count > 0) {
					onItemDragEndedEvent (colliderList, m_dragTarget);
				} else {
					OnItemHandle (false);
				}
			}

			break;
		}
	}

	public void OnItemHandle (bool isUseItem)
	{
		// True destroys the drag copy at once; false flies it back over 0.1 s, then destroys it
		// and clears m_dragTarget.
		if (isUseItem) {
			// destroy drag target
			Object.Destroy (m_dragTarget);
		} else {
            
			// 2. item return to old position
			DragItemReturnToItemSlot (m_dragTarget.GetComponent<UIDragItem> ());

			// 3. reset drag StackItem
			m_dragTarget = null;
		}
	}

	// grag item return to former item
	private void DragItemReturnToItemSlot (UIDragItem dragItem)
	{
		Tweener tweener = dragItem.transform.DOLocalMove (GameLib.Util.UIWorldToScreenPoint (dragItem.originGameObject.transform), 0.1f);
		tweener.OnComplete (() => {  
			Object.Destroy (dragItem.gameObject);
		});
	}

	/// <summary>
	/// Remembers the first empty slot, but a slot holding the same id wins and ends the scan. With
	/// slots [A, empty, B, empty, empty], id B returns index 2, id C returns index 1, and null
	/// returns index 1.
	/// </summary>
	private ItemSlot GetTargetSlot (ItemVO itemVO = null)
	{
		ItemSlot targetSlot = null;
		for (int i = 0; i < itemSlotList.Count; i++) {

			// get top empty slot
			if (targetSlot == null && itemSlotList [i].itemVO == null) {
				targetSlot = itemSlotList [i];
			}

			// get item target item slot
			if (itemSlotList [i].itemVO != null && itemVO != null && itemSlotList	[i].itemVO.itemId == itemVO.itemId) {
				targetSlot = itemSlotList [i];
				break;
			}
		}

		return targetSlot;
	}

	public void UpdateSlotView (ItemVO itemVO)
	{
		// itemVO.index must already be set from a slot, as OnItemReward and UpdateView do.
		ItemSlot itemSlot = itemSlotList [itemVO.index];
        
		GameObject itemContainer = itemSlot.transform.GetChild (0).gameObject;
		GameObject itemIcon = itemContainer.transform.FindChild ("ItemIcon").gameObject;
		Text itemNumLb = itemContainer.transform.FindChild ("ItemNumLb").GetComponent<Text> ();

		if (itemVO.num == 0) {
			itemSlot.itemVO = null;
			itemIcon.SetActive (false);
			itemNumLb.gameObject.SetActive (false);
		} else {
			// change icon
			if (!itemIcon.gameObject.activeSelf) {

				itemIcon.SetActive (true);

				Sprite itemIconRes = Resources.Load<Sprite> (itemVO.itemData.imagePath);
				itemIcon.GetComponent<Image> ().sprite = itemIconRes;
				itemIcon.GetComponent<Image> ().SetNativeSize ();

				float iconScale = Component.Util.AdapterSize (itemIcon.transform as RectTransform, UIConfig.ITEM_SIZE);
				itemIcon.transform.localScale = new Vector3 (iconScale, iconScale, iconScale);

				itemNumLb.gameObject.SetActive (true);
			}

			itemNumLb.text = "x" + itemVO.num;
		}
	}

	// update backpack item view
	public void UpdateView ()
	{
		// Each entry goes to its existing slot or the first empty one; ids beyond the fifth
		// distinct one get no slot.
		foreach (KeyValuePair<string, ItemVO> pair in itemsDic) {
			
			ItemVO itemVO = pair.Value;

			// add new item, get top empty item
			ItemSlot itemSlot = GetTargetSlot (itemVO);

			if (itemSlot != null) {

				itemSlot.itemVO = itemsDic [itemVO.itemId];
				itemSlot.itemVO.index = itemSlot.index;
				UpdateSlotView (itemSlot.itemVO);
			}
		}

	}
}
