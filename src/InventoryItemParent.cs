using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// All units of one item in a panel. Its parts are its stacks: one InventoryItemPart per
/// countInStack units, made from the prefab's first child part.
/// </summary>
public class InventoryItemParent : MonoBehaviour
{
	public string type;
	public int count;
	public GeneralItem itemStats;
	public Sprite itemSprite;
	public ItemUsingType usingType;
	[NonSerialized] public List<InventoryItemPart> parts = new List<InventoryItemPart>();

	/// <summary>
	/// Makes the parts follow count: 25 with 10 in a stack gives parts of 10, 10 and 5.
	/// </summary>
	public void UpdateChildrens()
	{
		if (parts.Count == 0) {
			parts.Add(transform.GetChild(0).GetComponent<InventoryItemPart>());
		}
		int inStack = itemStats.countInStack;
		int stacks = Mathf.CeilToInt((float)count / inStack);
		while (parts.Count < stacks) {
			parts.Add(Instantiate(parts[0], transform));
		}
		while (parts.Count > Mathf.Max(1, stacks)) {
			Destroy(parts[parts.Count - 1].gameObject);
			parts.RemoveAt(parts.Count - 1);
		}
		for (int i = 0; i < parts.Count; i++) {
			InventoryItemPart part = parts[i];
			part.parent = this;
			part.count = Mathf.Min(count - i * inStack, inStack);
			part.image.sprite = itemSprite;
			part.countText.text = itemStats.showCount ? part.count.ToString() : string.Empty;
		}
	}
}
