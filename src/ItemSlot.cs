/*
 * Holds a backpack slot's current item and its position index.
 */
using UnityEngine;

public class ItemSlot : MonoBehaviour
{
	public ItemVO itemVO;

	public int index;

}
