/*
 * Serializable food stats that extend ItemStats with amounts for health, energy, fulness, oxygen,
 * water and warmth.
 */
using UnityEngine;
using UnityEngine.UI;

[System.Serializable()]
public class FoodStats : ItemStats
{
	[Header("FoodStats")]
	public int healingAmount;
	public int energyAmount;
	public int fulnessAmount;
	public int oxygenAmount;
	public int waterAmount;
	public int warmAmount;
}
