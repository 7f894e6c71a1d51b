/*
 * Shows loot messages as journal entries under this object. Once more than three children exist,
 * new entries wait hidden in a queue. Deleting an entry shows the oldest waiting one. Each entry
 * takes the journal's lifetime when it is created.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class LootJournal : MonoBehaviour
{
	static LootJournal _instance;
	[Header("References/Prefab")]
	public Object lootJournalItem;

	private Queue<LootJournalItem> messages;

	private float MAX_MESSAGES_SIZE = 3f;
	[Header("Stats")]
	public float lifetime = 3f;
	public static LootJournal Instance {
		get {
			if (_instance == null) {
				_instance = FindObjectOfType<LootJournal>();
			}
			return _instance;
		}
	}

	void Start()
	{
		messages = new Queue<LootJournalItem>();
	}

	public void AddText(string txt)
	{
		AddText(txt, null);
	}

	public void AddText(string str, Sprite image = null)
	{
		GameObject entryObject = (GameObject)Instantiate(lootJournalItem, Vector3.zero, Quaternion.identity);
		LootJournalItem entry = entryObject.GetComponent<LootJournalItem>();
		entry.text.text = str;
		entry.lifetime = lifetime;
		// Without an image, the text's left offset goes to zero and the image holder is hidden, so
		// the text takes the full width.
		if (image == null) {
			Vector2 offsetMin = entry.text.GetComponent<RectTransform>().offsetMin;
			offsetMin.x = 0;
			entry.text.GetComponent<RectTransform>().offsetMin = offsetMin;
			entry.imag.transform.parent.gameObject.SetActive(false);
		} else {
			entry.imag.sprite = image;
		}
		entryObject.transform.SetParent(transform);
		entryObject.transform.localScale = Vector3.one;
		//make messages line
		if (transform.childCount > MAX_MESSAGES_SIZE) {
			messages.Enqueue(entry);
			entry.gameObject.SetActive(false);
		}
	}

	public void DeleteItem(LootJournalItem it)
	{
		Destroy(it.gameObject);
		// Each deleted entry lets exactly one queued entry show.
		if (messages.Count > 0) {
			messages.Dequeue().gameObject.SetActive(true);
		}
	}
}
