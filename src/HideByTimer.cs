/*
 * Hides or destroys its object once timer seconds have passed, in scaled or unscaled time.
 */
using UnityEngine;

public class HideByTimer : MonoBehaviour
{
	public float timer = 1f;
	private float timeLeft;
	public bool isDestroy;
	public bool isUnscaledDeltaTime;

	void Awake ()
	{
		timeLeft = timer;
	}

	void Update ()
	{
		if (timeLeft > 0) {
			if (isUnscaledDeltaTime) {
				timeLeft -= Time.unscaledDeltaTime;
			} else {
				timeLeft -= Time.deltaTime;
			}
			if (timeLeft <= 0) {
				// The countdown is reset before hiding, so an object that is shown again runs the
				// full timer.
				timeLeft = timer;
				if (isDestroy) {
					Destroy(gameObject);
				} else {
					gameObject.SetActive(false);
				}
			}
		}
	}
}
