/*
 * Holds an array of crafting recipes set in the inspector; its Update is empty.
 */
using UnityEngine;
using UnityEngine.UI;

public class DataLoader : MonoBehaviour
{
	public CraftingRecipe[] recipes;

	void Update()
	{

	}
}
