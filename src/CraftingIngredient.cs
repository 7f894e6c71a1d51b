/*
 * Serializable pair of an item type and how many are needed.
 */
using UnityEngine;

[System.Serializable]
public class CraftingIngredient
{
    public GeneralItem type;
    public int count;
}
