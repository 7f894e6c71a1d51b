using System.Collections.Generic;
using System.Linq;
using UnityEngine;

/// <summary>
/// The craft window's recipe list: a RecipeItem for each recipe of the player's recipe list
/// (basic recipes always), made anew each time the window opens.
/// </summary>
public class RecipesWindow : MonoBehaviour
{
    /// <summary>
    /// Set only while the window is open, so a closed list is not refreshed.
    /// </summary>
    public static RecipesWindow Instance;
    public Transform content;
    public RecipeItem recipeItemPrefab;
    List<RecipeItem> items = new List<RecipeItem>();

    void OnEnable()
    {
        Instance = this;
        foreach (RecipeItem item in items)
        {
            Destroy(item.gameObject);
        }
        items.Clear();
        RecipeList list = GameController.Instance.playerData.recList;
        foreach (Recipe r in ItemsSetup.Instance.recipes)
        {
            if (r.recList == RecipeList.Basic || r.recList == list)
            {
                RecipeItem item = Instantiate(recipeItemPrefab, content);
                item.craftingRecipe = r;
                item.button.onClick.AddListener(item.ItemClick);
                items.Add(item);
            }
        }
        UpdateAvailability();
    }

    void OnDisable()
    {
        Instance = null;
    }

    /// <summary>
    /// Each entry shows its result's name, marked "(ready)" when it can be crafted now.
    /// </summary>
    public void UpdateAvailability()
    {
        foreach (RecipeItem item in items)
        {
            Recipe r = item.craftingRecipe;
            item.UpdateText(ItemsSetup.Instance.GetName(r.result.itemID) + (CanCraft(r) ? " (ready)" : ""));
        }
    }

    /// <summary>
    /// Level reached, every ingredient held in full and one of the tools (if any) held or nearby.
    /// </summary>
    bool CanCraft(Recipe r)
    {
        InventoryBackpack bp = InventoryBackpack.Instance;
        return GameController.Instance.playerData.playerLVL >= r.LvlNeed
            && r.ingredients.All(i => bp.HaveItem(i.type.itemID) && bp.GetItemCount(i.type.itemID) >= i.count)
            && (r.needItems.Length == 0 || r.needItems.Any(t => bp.HaveItem(t.itemID)
                || GameController.Instance.playerController.GetCraftingObject(t.itemID) >= 0));
    }
}
