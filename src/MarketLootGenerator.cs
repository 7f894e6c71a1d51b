using UnityEngine;

/// <summary>
/// Gives its BuyResource a new offer of grade loot after each purchase; the cost stays.
/// </summary>
public class MarketLootGenerator : MonoBehaviour
{
    public itemsGrade grade = itemsGrade.Low;

    public void GenerateNew()
    {
        BuyResource res = GetComponent<BuyResource>();
        res.loots = GradeGenerator.Instance.GenerateLoot(grade);
        res.UpdateItem();
    }
}
