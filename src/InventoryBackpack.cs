/*
 * Backpack inventory panel; Instance finds the scene's one on first use and caches it for later
 * calls.
 */
using UnityEngine;

/// <summary>
/// The player's backpack.
/// </summary>
public class InventoryBackpack : InventoryPanel
{
	static InventoryBackpack _instance;

	public static InventoryBackpack Instance {
		get {
			if (_instance == null) {
				_instance = FindObjectOfType<InventoryBackpack>();
			}
			return _instance;
		}
	}
}
