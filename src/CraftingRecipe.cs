/*
 * Serializable recipe data: result ID and count, craft time, counted ingredients, required item
 * IDs and minimum level.
 */
using UnityEngine;

[System.Serializable]
public class CraftingRecipe
{
    public string name;
    public RecipeList recList;
    public string result;
    public int resultCount = 1;
    public float craftTime = 2f;
    public CraftingIngredient[] ingredients;
    public string[] needItems;
    public int LvlNeed = 0;
}
