using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Fills an image by where the current value sits between min and max, and can show a label.
/// </summary>
public class StatBar : MonoBehaviour {
    [Header("References")]
    public Image indicatorImage;
    public Text textIndicator;
    [Header("Stats")]
    [SerializeField]
    private int pcur;       //current statBar value
    [SerializeField]
    private int pmax;
    [SerializeField]
    private int pmin;
    [SerializeField]
    private bool isCurrentAndMax;
    [SerializeField]
    private bool inverse;
    private float dx;

	//function which print proportion text "50/50". Or in percent "Round(dx * 100f)".
	public bool inPercent = true;

    void Awake()
    {
    }

    public void SetCurrent(float a)
    {
		// Fractions are floored, so 9.9 shows as 9.
		SetCurrent(Mathf.FloorToInt(a));
    }
	public void SetCurrent(int a)
    {
        pcur = Mathf.Clamp(a, 0, pmax);
        UpdateValue();
    }

    public void SetMin(int a)
    {
        // Values of zero or below are ignored and the old bound is kept.
        if (a > 0)
        {
            pmin = a;
        }
        UpdateValue();
    }

    public void SetMax(int a)
    {
        if (a > 0)
        {
            pmax = a;
        }
        UpdateValue();
    }

    private void UpdateValue()
    {
        // With min 0 and max 50, a current value of 25 gives a fill of 0.5 and a label of "50" in
        // percent mode.
        dx = ((float)pcur - (float)pmin) / (pmax - pmin);
        dx = Mathf.Clamp01(dx);
        indicatorImage.fillAmount = dx;
        if (textIndicator != null)
        {
			if (isCurrentAndMax) {
				textIndicator.text = string.Format("{0}/{1}", pcur, pmax);
			} else if (inPercent) {
				textIndicator.text = Mathf.Round(dx * 100).ToString();
			} else {
				textIndicator.text = Mathf.Round(pcur).ToString();
			}
        }
    }
}
