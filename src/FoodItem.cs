/*
 * Food item asset giving the integer amounts that eating restores: health, energy, fullness,
 * oxygen, water and warmth, all hidden from the default inspector.
 */
using System.Collections.Generic;
using UnityEngine;

[CreateAssetMenu(fileName = "Data", menuName = "Inventory/List", order = 1)]
public class FoodItem : GeneralItem
{
    [HideInInspector] public int healingAmount; //сколько восстанавливает
    [HideInInspector] public int energyAmount;
    [HideInInspector] public int fulnessAmount;

    [HideInInspector] public int oxygenAmount;
    [HideInInspector] public int waterAmount;
    [HideInInspector] public int warmAmount;
}
