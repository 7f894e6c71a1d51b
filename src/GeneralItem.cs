/*
 * Base asset type for inventory items, along with enums for item class, use type and build mode.
 * Each item carries a prefab, a sprite, a stack limit and a string ID that SetID builds.
 */
using System.Collections.Generic;
using UnityEngine;

public enum ItemClass { NONE, HAND_BREAKING, HAND_HEALTH, HAND_WOODENPICK, HAND_IRON, HAND_GOLDEN, HAND_DIAMOND }

public enum ItemUsingType { NONE, FLY, JUMP, TRAIN, RUN, HAND, Eat, Equip, Enchant, Use, Loot }

public enum buildMode { NEUTRAL, PREVIEW, DELETING, READY, None, Normal, OnlyFloorCraft }

[CreateAssetMenu(fileName = "Data", menuName = "Inventory/List", order = 1)]
public class GeneralItem : ScriptableObject
{
    [Header("--CHAR OF ITEM--\n")]
    public ItemClass itemClass;
    public itemsGrade Grade;
    public ItemUsingType usingType;

    [Space]

    public GameObject prefab;
    public buildMode buildMode;
    public Sprite inventoryItemSprite;

    //--

    [HideInInspector] public string itemName;

    [HideInInspector] public int countInStack = 1000;
    [HideInInspector] public bool showCount = true;
    [HideInInspector] public string itemID;
    [HideInInspector] public string objectName = "new Item";

    public void SetID(int i)
    {
        // Joins itemName, the asset's name and i with no separator: itemName "Axe", asset "Data"
        // and i 3 give "AxeData3".
        itemID = itemName + name + i;
    }
}
