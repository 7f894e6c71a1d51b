/*
 * Writes the player's health, energy, food, oxygen and gold into text fields on enable, then every
 * three seconds while enabled.
 */
using UnityEngine;
using UnityEngine.UI;

public class InventoryStats : MonoBehaviour
{
	public Text Health;
	public Text Energy;
	public Text Food;
	public Text Oxygen;
	public Text Gold;
	const float TIMER_INTERVAL = 3f;
	float timer;

	private void OnEnable()
	{
		UpdateStats();
		timer = 0;
	}

	private void OnDisable()
	{
		timer = -1;	//stop timer
	}

	private void Update()
	{
		// A negative timer marks the component as disabled, and OnEnable sets it back to zero.
		if (timer >= 0f) {
			timer += Time.deltaTime;
			if (timer > TIMER_INTERVAL) {
				timer = 0f;
				UpdateStats();
			}
		}
	}

	public void UpdateStats()
	{
		// Each field is optional, and unassigned texts are skipped.
		if (Health) {
			// The label argument at index 0 is not used, so the text reads current/max, such as
			// 45/100, with the current value cut to an int.
			Health.text = string.Format("{1}/{2}", "Health", ((int)GameController.Instance.playerData.healthCurrent).ToString(), GameController.Instance.playerData.healthMax);
		}
		if (Energy) {
			Energy.text = string.Format("{1}/{2}", "Energy", ((int)GameController.Instance.playerData.energyCurrent).ToString(), GameController.Instance.playerData.energyMax);
		}
		if (Food) {
			Food.text = string.Format("{1}/{2}", "Food", ((int)GameController.Instance.playerData.fulnessCurrent).ToString(), GameController.Instance.playerData.fulnessMax);
		}
		if (Oxygen) {
			Oxygen.text = string.Format("{1}/{2}", "Oxygen", ((int)GameController.Instance.playerData.oxygenCurrent).ToString(), GameController.Instance.playerData.oxygenMax);
		}
		if (Gold) {
			Gold.text = string.Format("{0}", GameController.Instance.playerData.scores.ToString());
		}
	}
}
