using UnityEngine;

/// <summary>
/// A loot box: looting it opens the box panel, which holds up to maxCapacitySize stacks.
/// </summary>
public class Chest : LootItem
{
    public int maxCapacitySize = 9;
}
