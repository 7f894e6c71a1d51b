using UnityEngine;
using System.Collections;

public static class CoroutineUtil
{
    // Yields for a given amount of time, not affected by the user pausing the game!
    public static IEnumerator WaitForRealSeconds(float time)
    {
        // Reads unscaled real time, so the wait still ends when Time.timeScale is zero.
        float start = Time.realtimeSinceStartup;
        while (Time.realtimeSinceStartup < start + time)
        {
            yield return null;
        }
    }
}
