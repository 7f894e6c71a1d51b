using UnityEngine;

/// <summary>
/// The fast access panel: items put on it from the backpack, keyed by item ID, whose counts follow
/// the backpack. A tap on one of its stacks uses the item.
/// </summary>
public class InventoryHotPanel : InventoryPanel
{
	static InventoryHotPanel _instance;

	public static InventoryHotPanel Instance {
		get {
			if (_instance == null) {
				_instance = FindObjectOfType<InventoryHotPanel>();
			}
			return _instance;
		}
	}

	public void AddItem(InventoryItemParent parent)
	{
		base.UpdateItemCount(parent.type, parent.count);
	}

	// Takes the item off the panel (the menu passes the count of the stack tapped, which may be
	// one of several: all of its units go, as they follow the backpack).
	public void RemoveItem(InventoryItemParent parent, int count)
	{
		RemoveItem(parent.type, GetItemCount(parent.type));
	}

	// Only items already on the panel follow the backpack.
	public void UpdateItemCount(string type, int count)
	{
		if (HaveItem(type)) {
			base.UpdateItemCount(type, count);
		}
	}
}
