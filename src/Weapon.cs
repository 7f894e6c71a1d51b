/// <summary>
/// Wear state of one weapon item (itemType is its item ID); crafting with it as a tool costs
/// durabilityOnCraft.
/// </summary>
[System.Serializable]
public class Weapon
{
    public string itemType;
    public float durability;
    public float durabilityMax;
    public float durabilityOnCraft;
    public bool isEnchanted;
}
