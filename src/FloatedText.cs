/*
 * Spawns text objects under this object, reached through a lazily found singleton.
 */
using UnityEngine;
using UnityEngine.UI;

public class FloatedText : MonoBehaviour
{
	public Object textPrefab;
	static FloatedText _instance;

	public static FloatedText Instance {
		get {
			if (_instance == null) {
				_instance = FindObjectOfType<FloatedText>();
				if (_instance == null) {
					_instance = FindObjectOfType<FloatedText>();
				}
			}
			return _instance;
		}
	}

	public void PrintText(string inputText)
	{
		// Each call makes a new text object as a child of this transform, placed 130 units to the
		// right in local space.
		GameObject text = Instantiate(textPrefab, Vector3.zero, Quaternion.identity) as GameObject;
		text.GetComponent<Text>().text = inputText;
		text.transform.SetParent(transform);
		text.transform.localPosition = new Vector3(130, 0, 0);
	}
}
