/*
 * Stores backpack items in an insertion-ordered list and in a dictionary keyed by item id, both
 * holding the same ItemVO objects, and sends facade notifications when items are added, used or
 * not used.
 */
using System.Collections.Generic;

using PureMVC.Interfaces;
using PureMVC.Patterns;

using UnityEngine;

public class BackpackProxy : Proxy
{
	public new const string PROXY_NAME = "BackpackProxy";

	public const string ON_ADD_ITEM_N = "ON_ADD_ITEM_N";

	public const string ON_USE_ITEM_N = "ON_USE_ITEM_N";

	public const string ON_NO_USE_ITEM_N = "ON_NO_USE_ITEM_N";

	public List<ItemVO> items;

	public Dictionary<string, ItemVO> itemsDic;

	public BackpackProxy () : base(BackpackProxy.PROXY_NAME)
	{
		items = new List<ItemVO> ();
		itemsDic = new Dictionary<string, ItemVO> ();
	}

	public void AddItem (ItemVO itemVO)
	{
		if (!itemsDic.ContainsKey (itemVO.itemId)) {
			itemsDic [itemVO.itemId] = itemVO;
			items.Add (itemVO);
		} else {
			// A repeated id only adds to the stored count, but the notification still carries the
			// incoming object.
			itemsDic [itemVO.itemId].num = itemsDic [itemVO.itemId].num + itemVO.num;
		}

		this.Facade.SendNotification (ON_ADD_ITEM_N, itemVO);
	}

	public void UseItem (string itemId, int num = 1)
	{
		if (itemsDic.ContainsKey (itemId) && itemsDic [itemId].num > 0) {

			// Removal happens only when the result is exactly zero, e.g. 2 minus 2.
			itemsDic [itemId].num -= num;

			this.Facade.SendNotification (ON_USE_ITEM_N, itemsDic [itemId]);

			if (itemsDic [itemId].num == 0) {
                 
				RemoveItem (itemId);
			}
		}
	}

	public void RemoveItem (string itemId)
	{
		itemsDic.Remove (itemId);

		for (var i = 0; i < items.Count; i++) {

			if (items [i].itemId == itemId) {
				items.RemoveAt (i);
				break;
			}
		}
	}

	public void NoUseItem ()
	{
		this.Facade.SendNotification (ON_NO_USE_ITEM_N);
	}

	public void Clear ()
	{
		// New collections rather than emptied ones, so earlier references keep the old contents.
		items = new List<ItemVO> ();
		itemsDic = new Dictionary<string, ItemVO> ();
	}
}
