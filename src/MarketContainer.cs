using UnityEngine;

/// <summary>
/// The market screen; UpdateItems refreshes the offers of its BuyResources.
/// </summary>
public class MarketContainer : MonoBehaviour
{
    public void UpdateItems()
    {
        foreach (BuyResource res in GetComponentsInChildren<BuyResource>())
        {
            res.UpdateItem();
        }
    }
}
