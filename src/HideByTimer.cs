using UnityEngine;

/// <summary>
/// Hides or destroys its object once the timer runs out, then resets the timer for the next enable.
/// </summary>
public class HideByTimer : MonoBehaviour
{
	public float timer = 1f;
	private float t;
	public bool isDestroy;
	public bool isUnscaledDeltaTime;

	void Awake ()
	{
		t = timer;
	}

	void Update ()
	{
		if (t > 0) {
			if (isUnscaledDeltaTime) {
				t -= Time.unscaledDeltaTime;
			} else {
				t -= Time.deltaTime;
			}
			if (t <= 0) {
				// Resetting before hiding lets the object count down again when it is reactivated.
				t = timer;
				if (isDestroy) {
					Destroy(gameObject);
				} else {
					gameObject.SetActive(false);
				}
			}
		}
	}
}
