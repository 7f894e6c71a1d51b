/*
 * Displays one recipe requirement row with an icon, a name and a red or green background. Set with
 * a CraftingIngredient shows a counted ingredient as "name have/need" against the backpack. Set
 * with an item ID shows a required item by name only and turns lineImage on. Either way isEnough
 * records the outcome for RecipeDetails to read. Icon, background and text components are looked
 * up on first use and then cached.
 */
using UnityEngine;
using UnityEngine.UI;

public class IngredientItem : MonoBehaviour
{
    public bool isEnough;
    public CraftingIngredient ingredient;
    public Color greenColor = Color.green;
    public Color redColor = Color.red;
    private Image _icon;
    private Image _bgrImage;
    private Text _text;
    public string Type;
    string Recname;
    public Image lineImage;
    public Image icon
    {
        get
        {
            if (_icon == null)
            {
                // Requires a child named "Image" that holds an Image component.
                _icon = transform.Find("Image").GetComponent<Image>();
            }
            return _icon;
        }
    }
    public Image bgrImage
    {
        get
        {
            if (_bgrImage == null)
            {
                _bgrImage = GetComponent<Image>();
            }
            return _bgrImage;
        }
    }

    public Text text
    {
        get
        {
            if (_text == null)
            {
                _text = GetComponentInChildren<Text>();
            }
            return _text;
        }
    }

    public void SetIcon(string type)
    {
        SetIcon(ItemsSetup.Instance.GetItemSprite(type));
    }

    public void SetIcon(Sprite sprite)
    {
        icon.sprite = sprite;
    }

    public string SetName(string type)
    {
        GeneralItem g = ItemsSetup.Instance.GetStats(type);
        return g.itemName;
    }
    /// <summary>
    /// Needing 3 with 2 owned shows name 2/3 on red and clears isEnough; 3 or more turns the row
    /// green.
    /// </summary>
    public void SetCount(int count)
    {
        text.text = string.Format("{0} {1}/{2}", Recname, count, ingredient.count);
        if (count < ingredient.count)
        {
            bgrImage.color = redColor;
            isEnough = false;
        }
        else
        {
            bgrImage.color = greenColor;
            isEnough = true;
        }
    }
    /// <summary>
    /// Any nonzero count marks the required item as present.
    /// </summary>
    public void SetCountNeed(int count)
    {
        text.text = Recname;
        if (count == 0)
        {
            bgrImage.color = redColor;
            isEnough = false;
        }
        else
        {
            bgrImage.color = greenColor;
            isEnough = true;
        }
    }

    public void UpdateCount()
    {
        int count;
        if (InventoryBackpack.Instance.HaveItem(ingredient.type.itemID))
        {
            count = InventoryBackpack.Instance.GetItemCount(ingredient.type.itemID);
        }
        else
        {
            count = 0;
        }
        SetCount(count);
    }
    /// <summary>
    /// An item absent from the backpack still counts as 1 when GetCraftingObject returns 0 or more
    /// for it.
    /// </summary>
    public void UpdateContains()
    {
        int count;
        if (InventoryBackpack.Instance.HaveItem(Type))
        {
            count = InventoryBackpack.Instance.GetItemCount(Type);
            SetCountNeed(count);
        }
        else
        {
            if (GameController.Instance.playerController.GetCraftingObject(Type) >= 0)
            {
                count = 1;
            }
            else
            {
                count = 0;
            }
            SetCountNeed(count);
        }
    }
    public void SetIngredient(CraftingIngredient ingr)
    {
        ingredient = ingr;
    }

    public void Set(CraftingIngredient ingr)
    {
        Type = ingr.type.itemID;
        // SetIngredient must come before UpdateCount, which reads ingredient.count.
        SetIngredient(ingr);
        SetIcon(ingr.type.itemID);
        Recname = SetName(ingr.type.itemID);
        UpdateCount();
        lineImage.enabled = false;
    }
    public void Set(string ingr)
    {
        Type = ingr;
        SetIcon(ingr);
        // Recname is filled before UpdateContains, whose SetCountNeed writes it into the text.
        Recname = SetName(ingr);
        lineImage.enabled = true;
        UpdateContains();
    }

    /// <summary>
    /// Keeps Type and Recname from any earlier Set call, so the text shows that earlier name.
    /// </summary>
    public void Set(CraftingIngredient ingr, int count)
    {
        SetIngredient(ingr);
        SetIcon(ingr.type.itemID);
        SetCount(count);
    }
}
