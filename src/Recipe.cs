using UnityEngine;

/// <summary>
/// A crafting recipe: ingredients are used up, needItems are tools (one of them is enough) that
/// wear on each craft.
/// </summary>
[CreateAssetMenu(fileName = "Recipe", menuName = "Inventory/Recipe", order = 2)]
public class Recipe : ScriptableObject
{
    public GeneralItem result;
    public CraftingIngredient[] ingredients;
    public GeneralItem[] needItems;
    public RecipeList recList;
    public int resultCount = 1;
    public float craftTime = 2f;
    public int LvlNeed = 0;
}
