/*
 * Rocks the object about its local X axis in a sine wave; the motion stops when timeScale is 0.
 */
using UnityEngine;

public class SimpleRotate : MonoBehaviour
{
	public float range = 0.035f;
	public float speed = 1f;
	void Update () {
		transform.Rotate(Mathf.Sin(Time.time * speed) * range * Time.timeScale, 0, 0, Space.Self);
	}
}
