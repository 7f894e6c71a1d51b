/*
 * A journal entry that removes itself through LootJournal once its lifetime has passed in unscaled
 * time.
 */
using UnityEngine;
using UnityEngine.UI;

public class LootJournalItem : MonoBehaviour
{
	public Image imag;
	public Text text;
	[HideInInspector]
	public float lifetime;

	float startTime;

	private void Start()
	{
		// Start runs when the entry first becomes active, so a queued entry's lifetime counts from
		// when it is shown.
		startTime = Time.unscaledTime;
	}

	private void Update()
	{
		if (Time.unscaledTime>startTime+lifetime) {
			LootJournal.Instance.DeleteItem(this);
			Destroy(gameObject);
		}
	}
}
