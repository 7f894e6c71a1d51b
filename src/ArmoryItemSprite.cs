/*
 * A clickable equipment slot whose Image shows the worn item's sprite and whose bar shows that
 * item's remaining durability. Type holds the worn item's key and slot its equipment slot, and
 * both are checked against the cloth controller's weared dictionary. A click moves the item back
 * into the backpack and takes its bonuses off the player's max stats.
 */
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(Image))]
public class ArmoryItemSprite : MonoBehaviour
{
	public Sprite sprite {
		get { 
			return GetComponent<Image>().sprite;
		}
		set { 
			GetComponent<Image>().sprite = value;
		}
	}
	public Sprite emptySprite;
	public Image DurabilityBar;
	public string Type;
	public Slot slot;

	void OnEnable()
	{
		UpdateSprites();
	}

	public void UpdateSprites()
	{
		//проверка, так как бага палюбасу
		if (Type != string.Empty && !GameController.Instance.clothController.weared.ContainsKey(slot)) {
			print(Type + " " + slot + " not found. Remove");
			Type = string.Empty;
			sprite = emptySprite;
		}

		if (Type != string.Empty) {
			DurabilityBar.gameObject.SetActive(true);
			// The fill is current over maximum durability; for example, 30 of 60 gives a half-full
			// bar.
			DurabilityBar.fillAmount = GameController.Instance.clothController.clothes[Type].Durability / GameController.Instance.clothController.clothes[Type].Stats.DurabilityMax;
		} else {
			DurabilityBar.gameObject.SetActive(false);
		}
	}

	public void Onclick()
	{
		//либо сумку надо снимать последней
		if (GameController.Instance.clothController.weared.ContainsKey(slot)){
			GeneralItem item = ItemsSetup.Instance.GetStats(Type);
			ClothesItem it = item as ClothesItem;
			// A bag slot is never taken off here, and the method returns before anything changes.
			if (it != null && it.slot == Slot.bag) {
				print("рюкзак снять нельзя");
				return;
			}
			// Taking an item off needs backpack room for at least one of it, or the click does
			// nothing. Max stats get the item's bonuses negated, which undoes what wearing it
			// added.
			if (Type != string.Empty && InventoryBackpack.Instance.FreeSpaceForItem(Type)>=1) {
				print("unwear by interface " + Type);
				sprite = emptySprite;
				GameController.Instance.clothController.RemoveCloth(it);
				GameController.Instance.LootTheItem(Type, 1, true);
				GameController.Instance.playerData.ChangeMaxStats(-it.AddHealth, -it.AddEnergy, -it.AddWarm, -it.WarmCoaf, 0f, -it.BagSlotAdd);
				Type = string.Empty;
				UpdateSprites();
			}
		}
	}
}
