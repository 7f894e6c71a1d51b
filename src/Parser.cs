using System;
using System.Collections.Generic;

/// <summary>
/// Scene data for the shop; entries name items by their item names.
/// </summary>
[Serializable]
public class Parser
{
    public List<ShopItemBalance> shopData;
}
