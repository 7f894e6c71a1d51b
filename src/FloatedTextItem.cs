/*
 * Moves the text down 20 units per second and lowers its alpha by 0.5 per second, so from full
 * opacity it is destroyed after about two seconds.
 */
using UnityEngine;
using UnityEngine.UI;

public class FloatedTextItem : MonoBehaviour
{
	void Update()
	{
		Vector3 pos = transform.position;
		pos.y -= 20 * Time.deltaTime;
		transform.position = pos;

		Color color = GetComponent<Text>().color;
		color.a -= 0.5f * Time.deltaTime;
		GetComponent<Text>().color = color;
		if (color.a <= 0) {
			Destroy(gameObject);
		}
	}
}
