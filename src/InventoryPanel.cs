using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// A grid of items: one InventoryItemParent per item type, one slot per stack of countInStack,
/// and an empty button for every free slot up to maxSize.
/// </summary>
public class InventoryPanel : MonoBehaviour
{
	public int maxSize;
	public Dictionary<string, InventoryItemParent> itemsDictionary = new Dictionary<string, InventoryItemParent>();
	[Header("References/Prefab")]
	public GameObject itemPrefab;
	public GridLayoutGroup gridLayoutGroup;
	public GameObject emptyButton;
	public Text countText;

	List<GameObject> emptyButtons = new List<GameObject>();

	// Slots in use: the stacks of all items.
	public int currentSize {
		get {
			int size = 0;
			foreach (InventoryItemParent p in itemsDictionary.Values) {
				size += Mathf.CeilToInt((float)p.count / p.itemStats.countInStack);
			}
			return size;
		}
	}

	public bool HaveItem(string type)
	{
		return itemsDictionary.ContainsKey(type);
	}

	public int GetItemCount(string type)
	{
		return HaveItem(type) ? itemsDictionary[type].count : 0;
	}

	/// <summary>
	/// How many of the item still fit: the free slots filled with stacks, plus the room left in
	/// the stacks it already has.
	/// </summary>
	public int FreeSpaceForItem(string type)
	{
		int inStack = ItemsSetup.Instance.GetStats(type).countInStack;
		int free = (maxSize - currentSize) * inStack;
		if (HaveItem(type)) {
			int count = itemsDictionary[type].count;
			free += Mathf.CeilToInt((float)count / inStack) * inStack - count;
		}
		return free;
	}

	/// <summary>
	/// Adds count (or takes it away when negative). The first units make the item's entry; the
	/// entry goes when none are left.
	/// </summary>
	public void UpdateItemCount(string type, int count)
	{
		InventoryItemParent itemP;
		if (itemsDictionary.TryGetValue(type, out itemP)) {
			itemP.count += count;
			if (itemP.count <= 0) {
				itemsDictionary.Remove(type);
				Destroy(itemP.gameObject);
			} else {
				itemP.UpdateChildrens();
			}
		} else if (count > 0) {
			itemP = Instantiate(itemPrefab).GetComponent<InventoryItemParent>();
			GeneralItem stats = ItemsSetup.Instance.GetStats(type);
			itemP.type = type;
			itemP.count = count;
			itemP.gameObject.name = stats.itemName + itemP.gameObject.name;
			itemP.itemSprite = stats.inventoryItemSprite;
			itemP.itemStats = stats;
			itemP.usingType = stats.usingType;
			AddItemButton(itemP);
			itemP.UpdateChildrens();
		}
		UpdateCountText();
		UpdateEmptyButtons();
	}

	public void RemoveItem(string type, int count)
	{
		UpdateItemCount(type, -count);
	}

	public void AddItemButton(InventoryItemParent itemP)
	{
		itemsDictionary.Add(itemP.type, itemP);
		itemP.transform.SetParent(gridLayoutGroup.transform, false);
	}

	public void UpdateCountText()
	{
		if (countText) {
			countText.text = currentSize + "/" + maxSize;
		}
	}

	public void UpdateEmptyButtons()
	{
		if (!emptyButton) {
			return;
		}
		int free = maxSize - currentSize;
		while (emptyButtons.Count < free) {
			emptyButtons.Add(Instantiate(emptyButton, gridLayoutGroup.transform));
		}
		while (emptyButtons.Count > Mathf.Max(0, free)) {
			Destroy(emptyButtons[emptyButtons.Count - 1]);
			emptyButtons.RemoveAt(emptyButtons.Count - 1);
		}
	}

	public void UpdateUI()
	{
		foreach (InventoryItemParent p in itemsDictionary.Values) {
			p.UpdateChildrens();
		}
		UpdateCountText();
		UpdateEmptyButtons();
	}
}
