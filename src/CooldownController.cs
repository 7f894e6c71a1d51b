/*
 * Shows a cooldown overlay with a turning arrow for a given time, then calls an end callback. Game
 * time can be slowed almost to a stop during the cooldown. Waits use real seconds so the slowed
 * time scale does not stretch them, and isCooldown is true while it runs.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.Events;

public class CooldownController : MonoBehaviour
{
    public GameObject cooldown = null;
    public GameObject cooldownArrow = null;

    public bool isCooldown = false;

    public void StartCooldown(UnityAction onEnd, float workTime, bool withStopTime = true) {
        StartCoroutine(WorkAnimation(onEnd, workTime, withStopTime));
    }

    public IEnumerator WorkAnimation(UnityAction onEnd, float workTime, bool withStopTime = true)
    {
        cooldown.SetActive(true);
        cooldownArrow.SetActive(true);
        isCooldown = true;
        if (withStopTime) {
            Time.timeScale = 0.01f;
        }
		RectTransform arrowTransform = cooldownArrow.GetComponent<RectTransform>();
        // Twenty steps per second, so 1.5 s gives 30 steps of 0.05 s. A workTime under 0.05 gives
        // zero steps and the overlay closes at once.
        int stepCount = Mathf.FloorToInt(20 * workTime);
        float tick = workTime/stepCount;
        for (int i = 0; i < stepCount; i++)
        {
            yield return StartCoroutine(CoroutineUtil.WaitForRealSeconds(tick));
            // The arrow turns clockwise by 360 / stepCount degrees each step.
            arrowTransform.rotation = Quaternion.Euler(0, 0, -i*360f / stepCount);
        }
		cooldown.SetActive(false);
        cooldownArrow.SetActive(false);
        isCooldown = false;
        if (withStopTime) {
            Time.timeScale = 1;
        }
        if (onEnd != null) {
            onEnd.Invoke();
        }
    }
}
