/*
 * Clothing item asset holding what equipping gives: health, energy and warmth bonuses, extra bag
 * slots, a warmth factor, heat, cold and damage resistances, maximum durability and a slot, all
 * hidden from the default inspector.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Uses the same create-menu path and order as the other item assets.
/// </summary>
[CreateAssetMenu(fileName = "Data", menuName = "Inventory/List", order = 1)]
public class ClothesItem : GeneralItem
{
    [Header("ACTIVATE WHEN EQUIP")]

    [HideInInspector] public int AddHealth;
    [HideInInspector] public int AddEnergy;
    [HideInInspector] public int AddWarm;

    [HideInInspector] public int BagSlotAdd;

    [HideInInspector] public float WarmCoaf;

    [HideInInspector] public float warmResistance;
    [HideInInspector] public float coldResistance;
    [HideInInspector] public float damageResistance; //[0,1] -> 1 - полностью пропускает урон, 0 - полное сопротивление

    [Header("CLOTHES DURABILITY")]

    [HideInInspector] public float DurabilityMax;

    [HideInInspector] public Slot slot;

}
