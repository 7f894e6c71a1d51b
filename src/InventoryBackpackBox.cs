using UnityEngine;

/// <summary>
/// The backpack as shown beside an open box.
/// </summary>
public class InventoryBackpackBox : InventoryPanel
{
	static InventoryBackpackBox _instance;

	public static InventoryBackpackBox Instance {
		get {
			if (_instance == null) {
				_instance = FindObjectOfType<InventoryBackpackBox>();
			}
			return _instance;
		}
	}

	/// <summary>
	/// Brings the size, every item count and the count text in line with the backpack.
	/// </summary>
	public void GatherAllitem()
	{
		InventoryBackpack backpack = InventoryBackpack.Instance;
		maxSize = backpack.maxSize;
		foreach (InventoryItemParent p in backpack.itemsDictionary.Values) {
			UpdateItemCount(p.type, p.count - GetItemCount(p.type));
		}
		UpdateUI();
	}
}
