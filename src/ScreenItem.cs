/*
 * Holds a tool image, fill image and percent text, with no logic.
 */
using UnityEngine;
using UnityEngine.UI;

public class ScreenItem : MonoBehaviour
{
    public Image ToolImage, FillArea;
    public Text PercentText;
}
