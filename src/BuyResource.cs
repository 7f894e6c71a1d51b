/*
 * A shop button that sells a list of loot for a cost in the player's scores. Init builds a single
 * loot of the given type and count and then shows it. BuyR checks money first and opens the
 * no-money window with ad reward callbacks when the player is short. Otherwise it checks backpack
 * space, grants each loot, deducts the cost, shows an ad, and refreshes any market generator and
 * market container.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(Button))]
public class BuyResource : MonoBehaviour
{
	[Header("References")]
	public Image imgRes;
	public Text txtRes;
	public Text txtCount;
	public Text txtCost;
	[Header("Stats")]
	public int cost;
	[Header("Stats")]
	public int id;
	public List<Loot> loots;

	private void Awake()
	{
		UpdateItem();
	}
	public void Init(string type, int cost, int count, int id)
	{
		loots = new List<Loot>();
		Loot loot = new Loot();
		loot.itemObj = ItemsSetup.Instance.GetStats(type);	//type name
		// Min and max are both set to count, so the amount is fixed, and BuyR grants minCount.
		loot.maxCount = count;
		loot.minCount = count;
		loots.Add(loot);
		this.id = id;
		this.cost = cost;
		UpdateItem();
	}

	public void BuyR()
	{
		if (!CheckEnoughtMoney()) {
			// The first callback reports the start of the ad reward and the second adds the reward
			// to scores. Both send id + 1 to analytics, while purchases send id.
			NoMoneyWindow.Instance.OpenWindow(
				() => {
					MonoSingleton<AnalyticsPack.Analytics>.Instance.events.main.Reward(MonoSingleton<AnalyticsPack.Analytics>.Instance.CurrentMenu, AnalyticsPack.RewardType.watchAds, id + 1);
				},
				(reward) => {
					MonoSingleton<AnalyticsPack.Analytics>.Instance.events.main.CompleteReward(MonoSingleton<AnalyticsPack.Analytics>.Instance.CurrentMenu, AnalyticsPack.RewardType.watchAds, id + 1);
					GameController.Instance.playerData.scores += reward;
				});
		} else {
			if (CheckInventoryHaveSpace()) {
				for (int i=0; i<loots.Count; i++) {
					GameController.Instance.LootTheItem(loots[i].item, loots[i].minCount, false);
					// One BuyItem event is sent for each loot entry, not once per purchase.
					MonoSingleton<AnalyticsPack.Analytics>.Instance.events.main.BuyItem(AnalyticsPack.CurrencyType.money, id);
				}
				// The cost is taken once, after all the loot has been granted.
				GameController.Instance.playerData.scores -= cost;
				AdsController.Instance.Show("buyitem");
				//for gearman
				if (GetComponent<MarketLootGenerator>()) {
					GetComponent<MarketLootGenerator>().GenerateNew();
				}
                //update market
	            var market = FindObjectOfType<MarketContainer>();
	            if (market) {
		            market.UpdateItems();
	            }
			} else {
				print("Inventory is full");
				LootJournal.Instance.AddText("Your inventory is full");
			}
		}
	}

	public void UpdateItem()
	{
		// Only the first loot entry is shown; with no entries, only the cost text is set.
		if (loots.Count > 0 ) {
			imgRes.sprite = ItemsSetup.Instance.GetItemSprite(loots [0].item);
			txtRes.text = ItemsSetup.Instance.GetName(loots [0].item);
			txtCount.text = "x" + loots[0].minCount.ToString();
		} else {
			Debug.Log("loots.count <= 0");
		}

		txtCost.text = cost.ToString();
	}

	//check that inventory is not full
	private bool CheckInventoryHaveSpace()
	{
		int usedSize = InventoryBackpack.Instance.currentSize;
		int backpackSize = InventoryBackpack.Instance.maxSize;
		bool result = false;
		// Each loot entry counts as one new slot. If that would overflow, entries whose type the
		// backpack already holds are not counted: with 18 of 20 used, 3 loots and one already
		// held, 18 + 3 - 1 = 20 fits.
		if (usedSize + loots.Count <= backpackSize) {
			result = true;
		} else {
			int heldCount = 0;
			//counter of equals items
			for (int i = 0; i < loots.Count; i++) {
				if (InventoryBackpack.Instance.HaveItem(loots [i].item)) {
					heldCount++;
				}
			}
			result = usedSize + loots.Count - heldCount <= backpackSize;
		}
		return result;
	}

	//check that player have enought scores 
	private bool CheckEnoughtMoney()
	{
		bool result = true;
		// Having exactly the cost is enough; only less than the cost fails.
		if (GameController.Instance.playerData.scores < cost) {
			result = false;
		}
		return result;
	}
}
