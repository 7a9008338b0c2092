// Stand-in for Unity's UI (UnityEngine.UI, with Canvas and the rest of RectTransform): components
// that hold what the screens show (text, colour, fill, slider value, typed text) and the button and
// input events that the typed commands fire. Nothing is drawn. Written from what src/ calls.
using System;
using UnityEngine.Events;

namespace UnityEngine
{
    /// <summary>The root of a UI; its RectTransform's rect is the screen's size.</summary>
    public class Canvas : Behaviour { }

    public partial class RectTransform : Transform
    {
        /// <summary>A canvas covers the screen; any other rect is its sizeDelta around its centre.</summary>
        public Rect rect
        {
            get
            {
                Vector2 size = GetComponent<Canvas>() != null ? new Vector2(Screen.width, Screen.height) : sizeDelta;
                return new Rect(-size.x / 2, -size.y / 2, size.x, size.y);
            }
        }
    }
}

namespace UnityEngine.UI
{
    public class Graphic : MonoBehaviour
    {
        public Color color = Color.white;
    }

    public class Text : Graphic
    {
        public string text = "";
    }

    public class Image : Graphic
    {
        float mFillAmount = 1f;
        public float fillAmount
        {
            get { return mFillAmount; }
            set { mFillAmount = Mathf.Clamp01(value); }
        }
    }

    public class Button : MonoBehaviour
    {
        // Listeners added at run time are not copied by Instantiate.
        [field: NonSerialized] public UnityEvent onClick { get; set; } = new UnityEvent();
    }

    /// <summary>A value kept between 0 and 1.</summary>
    public class Slider : MonoBehaviour
    {
        float mValue;
        public float value
        {
            get { return mValue; }
            set { mValue = Mathf.Clamp01(value); }
        }
    }

    /// <summary>A text field: setting text fires onValueChanged; the typed command then fires onEndEdit.</summary>
    public class InputField : MonoBehaviour
    {
        string mText = "";
        [field: NonSerialized] public UnityEvent<string> onValueChanged { get; set; } = new UnityEvent<string>();
        [field: NonSerialized] public UnityEvent<string> onEndEdit { get; set; } = new UnityEvent<string>();

        internal string text
        {
            get { return mText; }
            set
            {
                string now = value ?? "";
                if (now == mText) return;
                mText = now;
                onValueChanged.Invoke(now);
            }
        }
    }

    /// <summary>A scroll view: its content moves inside its viewport. Dragging is left to the callers.</summary>
    public class ScrollRect : MonoBehaviour
    {
        public RectTransform content;
        public RectTransform viewport;
    }

    /// <summary>A text shadow; only its offset is kept.</summary>
    public class Shadow : MonoBehaviour
    {
        public Vector2 effectDistance = new Vector2(1f, -1f);
    }

    public class Outline : Shadow { }
}
