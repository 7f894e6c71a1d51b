using System;
using UnityEngine;

/// <summary>
/// One loot entry. item reads the ID of itemObj when that is set, otherwise the ID stored in it.
/// </summary>
[Serializable]
public class Loot
{
    public string name;
    public GeneralItem itemObj;
    [SerializeField] string _item;
    public int minCount;
    public int maxCount;
    public float chance;

    public string item
    {
        get { return itemObj != null ? itemObj.itemID : _item; }
        set { _item = value; }
    }
}
