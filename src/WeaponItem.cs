/*
 * A GeneralItem asset type that adds nothing, made from the Inventory/List asset menu.
 */
using UnityEngine;

[CreateAssetMenu(fileName = "Data", menuName = "Inventory/List", order = 1)]
public class WeaponItem : GeneralItem
{
}
