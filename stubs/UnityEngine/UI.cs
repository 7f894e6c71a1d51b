// Stand-in for Unity's UnityEngine.UI (uGUI) components: state only, nothing is laid out or drawn.
using System;
using UnityEngine.Events;

namespace UnityEngine.UI
{
    // A Graphic brings a RectTransform, which replaces the Transform.
    [RequireComponent(typeof(RectTransform))]
    public abstract class Graphic : MonoBehaviour
    {
        public Color color = Color.white;
        public bool raycastTarget = true;
    }

    public class Text : Graphic
    {
        public string text = "";
        public Font font;
        public int fontSize = 14;
        public TextAnchor alignment;
        public bool resizeTextForBestFit;
        public int resizeTextMaxSize = 40;
        public float lineSpacing = 1f;
    }

    public class Image : Graphic
    {
        public Sprite sprite;
        public float fillAmount = 1f;
    }

    // A click (the host's "tap") is onClick.Invoke().
    public class Button : MonoBehaviour
    {
        [Serializable]
        public class ButtonClickedEvent : UnityEvent { }

        public ButtonClickedEvent onClick = new ButtonClickedEvent();
    }

    public class Slider : MonoBehaviour
    {
        /// <summary>
        /// Setting value here raises no change event and has no min or max to change the range,
        /// unlike Unity's Slider.
        /// </summary>
        [SerializeField] float m_Value;
        // Unity's default range, 0 to 1.
        public float value { get => m_Value; set => m_Value = Mathf.Clamp01(value); }
    }

    public class ScrollRect : MonoBehaviour
    {
        [Serializable]
        public class ScrollRectEvent : UnityEvent<Vector2> { }

        public RectTransform content, viewport;
        public bool horizontal = true;
        public float verticalNormalizedPosition;
        public ScrollRectEvent onValueChanged = new ScrollRectEvent();
    }

    public class GridLayoutGroup : MonoBehaviour
    {
        public Vector2 cellSize = new Vector2(100f, 100f);
    }

    public class Canvas : Behaviour { }

    public class Mask : MonoBehaviour { }

    public class Outline : MonoBehaviour
    {
        public Color effectColor = new Color(0f, 0f, 0f, 0.5f);
        public Vector2 effectDistance = new Vector2(1f, -1f);
    }
}
