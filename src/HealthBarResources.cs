/*
 * Shows a fill bar with a color and an optional elite marker, then hides both once the bar has
 * gone timer seconds without a non-negative value.
 */
using UnityEngine;
using UnityEngine.UI;

public class HealthBarResources : MonoBehaviour
{
    public GameObject bar;
    public Image ind;
    public TreeController res;
    public Text text;
    public GameObject eliteImage;

    float timeLeft;
    public float timer = 4;

    void Update()
    {
        timeLeft -= Time.deltaTime;
        if (timeLeft < 0)
        {
            if (bar.activeSelf)
            {
                bar.SetActive(false);
                eliteImage.SetActive(false);
            }
        }
    }

    /// <summary>
    /// A negative value hides the bar at once. Otherwise the fill is set and the bar stays up for
    /// timer seconds; for example, 0.7 shows a bar 70% full for 4 seconds.
    /// </summary>
    public void SetValue(float v, Color color, bool isElite = false)
    {
        eliteImage.SetActive(isElite);
        ind.color = color;
        if (v < 0)
        {
            bar.SetActive(false);
        }
        else
        {
            ind.fillAmount = v;
            bar.SetActive(true);
            timeLeft = timer;
        }
    }
}
