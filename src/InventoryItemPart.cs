using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// One stack of an item. A tap on a backpack stack opens the item menu (ItemClick); a tap on a box
/// or fast access stack uses it (UseItem).
/// </summary>
public class InventoryItemPart : MonoBehaviour
{
	public InventoryItemParent parent;
	public int count;
	public Image image;
	public Text countText;

	public string type {
		get { return parent.type; }
	}

	public ItemUsingType usingType {
		get { return parent.usingType; }
	}

	public void ItemClick()
	{
		DropDownMenu.Instance.OpenWindow(this);
	}

	public void Eat()
	{
		GameController.Instance.Eat(type);
	}

	public void UseItem()
	{
		switch (usingType) {
		case ItemUsingType.Eat:
			Eat();
			break;
		case ItemUsingType.Equip:
			if (parent.itemStats is ClothesItem) {
				GameController.Instance.Wear(type);
			} else {
				GameController.Instance.Equip(type);
			}
			break;
		case ItemUsingType.Use:
			GameController.Instance.UseItem(type);
			break;
		case ItemUsingType.Enchant:
			WeaponController.Instance.currentWeapon.isEnchanted = true;
			GameController.Instance.ConsumeItem(type);
			WeaponController.Instance.UpdateInterface();
			break;
		case ItemUsingType.Loot:
			// A stack in the open box goes into the backpack and out of the box.
			int n = count;
			GameController.Instance.LootTheItem(type, n);
			if (GameController.Instance.canloot) {
				BoxPack.Instance.RemoveItem(type, n);
				InventoryBackpackBox.Instance.GatherAllitem();
			}
			break;
		}
	}
}
