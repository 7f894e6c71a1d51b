using UnityEngine;

/// <summary>
/// A resource or placed building whose loot is gathered like any other loot.
/// </summary>
public class TreeController : LootItem
{
}
