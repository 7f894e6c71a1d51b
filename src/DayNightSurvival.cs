using UnityEngine;

/// <summary>
/// Turns this object (the sun) once per game day; stime is the sun angle in degrees and a full
/// turn starts a new day.
/// </summary>
public class DayNightSurvival : MonoBehaviour
{
    public float offsetDayInGrad = 30f;
    public float dayInSeconds = 600f;
    public int currentDay = 1;
    public float stime;

    void Awake()
    {
        stime = offsetDayInGrad;
    }

    void Update()
    {
        // Scaled time, so the day stands still while the game is paused.
        AddTime(Time.deltaTime / dayInSeconds);
        UpdateTime();
    }

    /// <summary>
    /// Moves the time on by a fraction of a day.
    /// </summary>
    public void AddTime(float day)
    {
        stime += day * 360f;
        while (stime >= 360f)
        {
            stime -= 360f;
            currentDay++;
        }
    }

    public void UpdateTime()
    {
        transform.rotation = Quaternion.Euler(stime, 0f, 0f);
    }
}
