/// <summary>
/// Base of the item stat blocks (FoodStats, ClothesStats).
/// </summary>
[System.Serializable]
public class ItemStats
{
}
