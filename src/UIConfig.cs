/*
 * Holds one UI constant, the item box size, as a float.
 */
using UnityEngine;

public class UIConfig {
    //物品框表大小
    public const float ITEM_SIZE = 128;
}
