/*
 * Builds the shop at Start by creating one BuyResource per balance entry under a parent transform.
 * If the inspector list is empty, the entries come from ItemsSetup's parsed shop data.
 */
using System.Collections.Generic;
using UnityEngine;

public class ShopManager : MonoBehaviour {
	public List<ShopItemBalance> balance;

	public BuyResource prefab;
	public List<BuyResource> itemList;
	public Transform parent;
	// Use this for initialization
	void Start() {
		GenerateShop();
	}
	public void GenerateShop()
	{
		if (balance == null || balance.Count == 0)
		{
			balance = new List<ShopItemBalance>();
			balance.AddRange(ItemsSetup.Instance.parser.shopData);
		}
		itemList = new List<BuyResource>();
		for (int i = 0; i < balance.Count; i++)
		{
			itemList.Add(Instantiate<BuyResource>(prefab));

			// Passing false keeps the prefab's local layout instead of its world position.
			itemList[itemList.Count - 1].transform.SetParent(parent, false);

			// The item ID is looked up by name through ItemsSetup, and the loop index is passed
			// last.
			itemList[itemList.Count - 1].Init(ItemsSetup.Instance.GetStatsByName(balance[i].name).itemID, balance[i].price, balance[i].value, i);
		}
	}
}
