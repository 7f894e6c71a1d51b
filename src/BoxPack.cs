/*
 * A container panel, reached through a lazily found singleton, that adds items of a type by count.
 * An existing entry grows within its stacks and the free slots, and a new type gets a new item
 * button if a slot is free. Each call ends by refreshing the count text and the empty buttons.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class BoxPack : InventoryPanel
{
	static BoxPack _instance;

	public static BoxPack Instance {
		get {
			if (_instance == null) {
				_instance = FindObjectOfType<BoxPack>();
			}
			return _instance;
		}
	}

	public LootItem loot;	//reference to LootItem to get id from box

	public void UpdateItemCount(string [] type, int [] count)
	{
		for (int i=0;i<type.Length; i++) {
			UpdateItemCount(type [i], count [i]);
		}
	}

	public void UpdateItemCount(string type, int count)
	{
		int movedItems = 0;
		UpdateItemCount(type, count, out movedItems);
	}
	public bool UpdateItemCount(string type, int count, out int movedItems)
	{
		InventoryItemParent itemP;
		bool isSucessful = false;
		// Free slots are counted before any new button is added.
		int freeSlots = maxSize - currentSize;
		if (itemsDictionary.ContainsKey(type)) {

            itemP = itemsDictionary[type];
            
            movedItems = count;
            // Existing stacks hold countInStack times the number of parts; for example, two parts
            // of 10 hold 20, so 15 held plus 5 added fits.
            bool fits = itemP.itemStats.countInStack * itemP.parts.Count >= itemP.count + count;
			if (fits) {
				isSucessful = true;
			} else {
				int overflow = (itemP.count + count) - (itemP.itemStats.countInStack * itemP.parts.Count);
				int extraStacks = Mathf.CeilToInt((float)overflow / itemP.itemStats.countInStack);
				isSucessful = (extraStacks + currentSize <= maxSize);
				//if not add we just set this number
				if (!isSucessful) {
					// For example, with stacks of 10, one part holding 8, 25 added and one free
					// slot, overflow is 23 and needs 3 stacks, so 25 - 23 + 10 = 12 items are
					// moved.
					isSucessful = true;
					// When there is no room for all new stacks, the overflow is held back and only
					// what fits in the existing stacks and the free slots is added.
					movedItems = count - overflow + freeSlots * itemP.itemStats.countInStack;
				}
			}
			if (isSucessful) {
				// A count of zero or less removes the entry from the dictionary and destroys its
				// button object.
				if (count <= 0) {
					itemsDictionary.Remove(type);
					Destroy(itemP.gameObject);
				}
				
				itemP.count += movedItems;
				itemP.usingType = ItemUsingType.Loot;
			}
			
			itemP.UpdateChildrens();
		} else if (freeSlots > 0) {
			
			// A type not yet in the panel takes one slot and gets the whole count, with no check
			// against countInStack.
			isSucessful = true;
			itemP = Instantiate(itemPrefab).GetComponent<InventoryItemParent>();
			itemP.type = type;
			GeneralItem stats = ItemsSetup.Instance.GetStats(type);
			itemP.count = count;
			itemP.gameObject.name = stats.itemName + itemP.gameObject.name;
			itemP.itemSprite = ItemsSetup.Instance.GetItemSprite(type);
			itemP.itemStats = stats;
			AddItemButton(itemP);
			itemP.UpdateChildrens();
			itemP.usingType = ItemUsingType.Loot;

			movedItems = count;

		} else {
			// With no free slot, nothing moves and false is returned.
			movedItems = 0;
			isSucessful = false;
		}

		UpdateCountText();
		UpdateEmptyButtons();
		return isSucessful;
	}
}
