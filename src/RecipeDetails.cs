/*
 * Fills a recipe detail panel and performs the craft. Set lays out the IngredientItem rows,
 * counted ingredients first and required items after them, decides the earn button, then calls
 * UpdateCount, which refreshes every row and colors the craft button from CheckCanCraft. Rows are
 * indexed as ingredients followed by needItems, so the container needs at least that many rows.
 * Craft hands CraftTheItem to a cooldown; CraftTheItem crafts through GameController, wears one
 * held required item and adds skill progress.
 */
using UnityEngine;
using UnityEngine.UI;

public class RecipeDetails : MonoBehaviour
{
    private static RecipeDetails _instance;
    [Header("References")]
    public Transform ingredientContainer;
    public Image icon;
    public Text Recname;
    public Image CraftButton;
    public Text CraftButtonText;
    public Text AttText;
    public AudioSource soundCraft;
    public GameObject earnButton;
    IngredientItem[] _ingredients;
    public Recipe recipe;

    [HideInInspector]
    public string neededItem;
    [HideInInspector]
    public int neededItemCount;

    /// <summary>
    /// Found with FindObjectOfType on first access and cached.
    /// </summary>
    public static RecipeDetails Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = FindObjectOfType<RecipeDetails>();
            }
            return _instance;
        }
    }
    /// <summary>
    /// Collected once; GetComponentsInChildren skips inactive children, so only rows that are
    /// active at first access are included.
    /// </summary>
    public IngredientItem[] ingredients
    {
        get
        {
            if (_ingredients == null)
            {
                _ingredients = ingredientContainer.GetComponentsInChildren<IngredientItem>();
            }

            return _ingredients;
        }
    }


    public void Set(Recipe rcp)
    {
        recipe = rcp;
        icon.sprite = ItemsSetup.Instance.GetItemSprite(rcp.result.itemID);
        Recname.text = ItemsSetup.Instance.GetName(rcp.result.itemID);

        // Rows below the ingredient count show ingredients; the rest are hidden here and may be
        // reused by the next loop.
        for (int i = 0; i < ingredients.Length; i++)
        {
            if (i < rcp.ingredients.Length)
            {
                ingredients[i].gameObject.SetActive(true);
                ingredients[i].Set(rcp.ingredients[i]);
            }

            else
            {
                ingredients[i].gameObject.SetActive(false);
            }
        }
        int j = 0;
        // Rows after the ingredients show required items, but the j > 0 check hides all except the
        // first; UpdateCount later shows the first one the player has.
        for (int i = rcp.ingredients.Length; i < ingredients.Length; i++)
        {
            if (j < rcp.needItems.Length)
            {
                ingredients[i].gameObject.SetActive(true);
                ingredients[i].Set(rcp.needItems[j].itemID);
            }

            else
            {
                ingredients[i].gameObject.SetActive(false);
            }
            if (j > 0)
            {
                ingredients[i].gameObject.SetActive(false);
            }
            j++;
        }
        int metCount = 0;
        string item = string.Empty;
        int missingCount = 0;
        // Counts ingredients already met. item and missingCount keep the last missing one, for the
        // earn button.
        for (int i = 0; i < recipe.ingredients.Length; i++)
        {
            // Reads isEnough written by the Set calls above, so this loop must follow them.
            if (ingredients[i].isEnough)
            {
                metCount++;
            }
            else
            {
                item = ingredients[i].Type;
                // Needing 5 with 2 owned gives 3, the amount the earn button offers.
                missingCount = recipe.ingredients[i].count - InventoryBackpack.Instance.GetItemCount(item);
            }
        }

        // The earn button is touched only when the reward3 rate is nonzero, and shows when exactly
        // one ingredient is short, for example 2 of 3 met.
        if (AppodealAdsVR.GetRate("reward3", false) != 0)
        {
            if (metCount == recipe.ingredients.Length - 1)
            {
                print("ShowButton " + item);

                earnButton.SetActive(true);
                earnButton.GetComponentInChildren<Text>().text = "Earn " + item;
                neededItem = item;
                neededItemCount = missingCount;
            }
            else
            {
                earnButton.SetActive(false);
            }
        }

        UpdateCount();
    }

    /// <summary>
    /// Refreshes counts, then shows only the first required item the player has and hides the
    /// others; if none is had, the rows keep their prior visibility.
    /// </summary>
    public void UpdateCount()
    {
        for (int i = 0; i < recipe.ingredients.Length; i++)
        {
            ingredients[i].UpdateCount();
        }
        int skip = recipe.ingredients.Length;
        for (int i = 0; i < recipe.needItems.Length; i++)
        {
            ingredients[i + skip].UpdateContains();
            if (ingredients[i + skip].isEnough)
            {
                for (int j = 0; j < recipe.needItems.Length; j++)
                {
                    ingredients[j + skip].gameObject.SetActive(false);
                }
                ingredients[i + skip].gameObject.SetActive(true);
                break;
            }
        }
        // AttText is hidden only on success; on failure it stays as CheckCanCraft left it.
        if (CheckCanCraft())
        {
            AttText.enabled = false;
            CraftButton.color = Color.white;
        }
        else
        {
            CraftButton.color = Color.red;
        }
    }

    /// <summary>
    /// Plays the sound and hands CraftTheItem with recipe.craftTime to the cooldown; the craft
    /// itself happens only in CraftTheItem.
    /// </summary>
    public void Craft()
    {
        if (CheckCanCraft())
        {
            soundCraft.Play();
            GameController.Instance.cooldown.StartCooldown(CraftTheItem, recipe.craftTime, true);
        }
    }
    /// <summary>
    /// Crafting goes through GameController; wear, skill steps and the interface update run only
    /// while canloot holds.
    /// </summary>
    void CraftTheItem()
    {
        GameController.Instance.CraftItem(recipe);
        if (GameController.Instance.canloot)
        {
            // Only the first required item found in the backpack is processed, since every branch
            // ends in break.
            for (int i = 0; i < recipe.needItems.Length; i++)
            {
                string item = recipe.needItems[i].itemID;
                if (InventoryBackpack.Instance.HaveItem(item))
                {
                    int num = GameController.Instance.weaponController.GetNumber(item);
                    // An item with no weapon number is looked up as a crafting object and the loop
                    // ends without wear.
                    if (num == -1)
                    {
                        num = GameController.Instance.playerController.GetCraftingObject(item);
                        break;
                    }
                    Weapon currWeapon = WeaponController.Instance.GetWeapon(num);
                    // Each craft removes durabilityOnCraft; at zero or below the item is consumed,
                    // the Weapon entry is reset to full durability and unenchanted, and the
                    // default weapon is equipped if the broken type was current and no copy
                    // remains.
                    currWeapon.durability -= currWeapon.durabilityOnCraft;
                    if (currWeapon.durability <= 0)
                    {
                        currWeapon.durability = currWeapon.durabilityMax;
                        currWeapon.isEnchanted = false;
                        GameController.Instance.ConsumeItem(currWeapon.itemType);
                        LootJournal.Instance.AddText(currWeapon.itemType + " is broken", ItemsSetup.Instance.GetItemSprite(currWeapon.itemType));
                        if (WeaponController.Instance.currentWeapon.itemType == currWeapon.itemType && !InventoryBackpack.Instance.itemsDictionary.ContainsKey(currWeapon.itemType))
                        {
                            GameController.Instance.Equip(ItemsSetup.Instance.defaultWeapon.itemID);
                        }
                    }

                    break;
                }
            }
            // Building recipes add 3 steps to Building; Basic, Clothes, Weapons, Cook and
            // Chemistry add 2 to their skill.
            if (recipe.recList == RecipeList.Buildings)
            {
                SkillController.Instance.AddStep(Skills.Building, 3);
            }
            else if (recipe.recList == RecipeList.Basic)
            {
                SkillController.Instance.AddStep(Skills.Crafting, 2);
            }
            else if (recipe.recList == RecipeList.Clothes)
            {
                SkillController.Instance.AddStep(Skills.Clothier, 2);
            }
            else if (recipe.recList == RecipeList.Weapons)
            {
                SkillController.Instance.AddStep(Skills.Gunsmith, 2);
            }
            else if (recipe.recList == RecipeList.Cook || recipe.recList == RecipeList.Chemistry)
            {
                SkillController.Instance.AddStep(Skills.Cooking, 2);
            }
            GameController.Instance.weaponController.UpdateInterface();
            // Reports the recipe list index plus one to analytics.
            MonoSingleton<AnalyticsPack.Analytics>.Instance.events.survival.Craft((int)recipe.recList + 1);
        }
    }
    /// <summary>
    /// Checks level, free space, required items, ingredient counts and campfire in turn, writing
    /// the reason to CraftButtonText.
    /// </summary>
    public bool CheckCanCraft()
    {
        bool result = true;
        if (GameController.Instance.playerData.playerLVL >= recipe.LvlNeed)
        {
            CraftButtonText.text = "Craft";
            // When space for resultCount is short, AttText is shown, but already owning the result
            // item keeps the craft allowed; otherwise the button reads that the inventory is full.
            if (InventoryBackpack.Instance.FreeSpaceForItem(recipe.result.itemID) >= recipe.resultCount)
            {
                result = true;
            }
            else
            {
                result = false;
                AttText.enabled = true;
                if (InventoryBackpack.Instance.itemsDictionary.ContainsKey(recipe.result.itemID))
                {
                    result = true;
                }
                else
                {
                    CraftButtonText.text = "Inventory    is full";
                }
            }
            if (result)
            {
                // result restarts false on each row, so at least one required item must be owned
                // or held as a crafting object; with no needItems the loop is skipped.
                for (int i = recipe.ingredients.Length; i < recipe.needItems.Length + recipe.ingredients.Length; i++)
                {
                    result = false;
                    if (ingredients[i].isEnough)
                    {
                        result = true;
                        break;
                    }
                    else
                    {
                        if (GameController.Instance.playerController.GetCraftingObject(ingredients[i].Type) != -1)
                        {
                            result = true;
                            break;
                        }
                    }
                }
            }
            if (result)
            {
                for (int i = 0; i < recipe.ingredients.Length; i++)
                {
                    if (!ingredients[i].isEnough)
                    {
                        result = false;
                        break;
                    }
                }
            }
            // Cook recipes also need nearFire, even when every other check passed.
            if (recipe.recList == RecipeList.Cook && !GameController.Instance.playerData.nearFire)
            {
                result = false;
                CraftButtonText.text = "Campfire is required";
            }
        }
        else
        {
            result = false;
            // For example, LvlNeed 5 shows "Level 5 is required".
            CraftButtonText.text = "Level " + recipe.LvlNeed.ToString() + " is required";
        }

        return result;
    }
}
