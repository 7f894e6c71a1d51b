/*
 * Item asset that adds nothing to the base item fields.
 */
using System.Collections.Generic;
using UnityEngine;

[CreateAssetMenu(fileName = "Data", menuName = "Inventory/List", order = 1)]
public class OtherItem : GeneralItem
{
}
