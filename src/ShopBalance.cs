/*
 * Holds price and value records for shop items, keyed by item name. The constructor passes each
 * array entry through AddItem, and GetItem looks records up by name, returning null for unknown
 * names.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class ShopItemBalance
{
	public string name;
	public int price;
	public int value;
	public override string ToString()
	{
		// Labels and values are wrapped in rich-text color tags.
		return string.Format(@"<color=green>ShopItem</color> Name:<color=yellow>{0}</color> Price:<color=yellow>{1}</color> Value:<color=yellow>{2}</color>", name, price, value);
	}
}
public class ShopBalance {
	public Dictionary<string, ShopItemBalance> items;
	public ShopBalance(ShopItemBalance[] itemsList)
	{
		items = new Dictionary<string, ShopItemBalance>();
		for (int i = 0; i < itemsList.Length; i++)
		{
			AddItem(itemsList[i]);
		}
	}
	public void AddItem(ShopItemBalance item)
	{
		// Duplicate names are skipped, so the first record with a given name is kept.
		if (!items.ContainsKey(item.name))
		{
			items.Add(item.name, item);
		}
	}
	public ShopItemBalance GetItem(string name)
	{
		if (items.ContainsKey(name)){
			return items[name];
		}
		return null;
	}
}
