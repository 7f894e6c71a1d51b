/// <summary>
/// Serializable pair of an item type and an item count.
/// </summary>
[System.Serializable]
public class CraftingIngredientNew
{
    public GeneralItem type;
    public int count;
}
