/*
 * Shows an integer value as an image fill between a min and a max. It can also show text as
 * current/max, as a percent or as the plain value.
 */
using UnityEngine;
using UnityEngine.UI;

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
    private float fill;

	//function which print proportion text "50/50". Or in percent "Round(fill * 100f)".
	public bool inPercent = true;

    void Awake()
    {
    }

    public void SetCurrent(float value)
    {
		// Float input is floored, so 4.9 shows as 4.
		SetCurrent(Mathf.FloorToInt(value));
    }
	public void SetCurrent(int value)
    {
        // The value is clamped to the range 0 to pmax, not pmin to pmax.
        pcur = Mathf.Clamp(value, 0, pmax);
        UpdateValue();
    }

    public void SetMin(int value)
    {
        // Zero or negative values are ignored and only cause a redraw.
        if (value > 0)
        {
            pmin = value;
        }
        UpdateValue();
    }

    public void SetMax(int value)
    {
        if (value > 0)
        {
            pmax = value;
        }
        UpdateValue();
    }

    private void UpdateValue()
    {
        // For example, current 30 with min 10 and max 60 gives 20 / 50 = 0.4 fill, shown as 40 in
        // percent mode.
        fill = ((float)pcur - pmin) / (pmax - pmin);
        fill = Mathf.Clamp01(fill);
        indicatorImage.fillAmount = fill;
        if (textIndicator != null)
        {
			// isCurrentAndMax takes priority over inPercent.
			if (isCurrentAndMax) {
				textIndicator.text = string.Format("{0}/{1}", pcur, pmax);
			} else if (inPercent) {
				textIndicator.text = Mathf.Round(fill * 100).ToString();
			} else {
				textIndicator.text = Mathf.Round(pcur).ToString();
			}
        }
    }
}
