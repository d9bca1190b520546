// Stand-in for the Unity engine's UI types (UnityEngine.UI): plain holders of what the scripts set and read; nothing is
// drawn. Slider keeps its value within min..max; turning a Toggle on turns the others of its ToggleGroup off.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Canvas : Behaviour { }
}

namespace UnityEngine.UI
{
    public class Graphic : MonoBehaviour
    {
        public Color color = Color.white;
        public bool raycastTarget = true;
        public RectTransform rectTransform
        {
            get { return transform as RectTransform ?? (RectTransform)gameObject.AddComponent(typeof(RectTransform)); }
        }
    }

    public class Text : Graphic
    {
        public string text = "";
    }

    public class Image : Graphic
    {
        public Sprite sprite;
        public void SetNativeSize() { if (sprite != null) rectTransform.sizeDelta = new Vector2(sprite.rect.width, sprite.rect.height); }
    }

    public class RawImage : Graphic
    {
        public Rect uvRect = new Rect(0f, 0f, 1f, 1f);
    }

    public class Selectable : MonoBehaviour { }

    public class Button : Selectable { }

    public class Slider : Selectable
    {
        float min, max = 1f, current;
        public float minValue { get { return min; } set { min = value; this.value = current; } }
        public float maxValue { get { return max; } set { max = value; this.value = current; } }
        public float value { get { return current; } set { current = Mathf.Clamp(value, min, max); } }
    }

    public class Toggle : Selectable
    {
        public ToggleGroup group;
        public Graphic graphic;
        bool on;

        // As in Unity: on an active toggle, turning on turns the rest of its group off, and the last one on stays on
        // unless the group allows switching off.
        public bool isOn
        {
            get { return on; }
            set
            {
                if (on == value) return;
                on = value;
                if (group == null || !isActiveAndEnabled) return;
                if (on || (!group.AnyTogglesOn() && !group.allowSwitchOff))
                {
                    on = true;
                    foreach (Toggle t in group.Members()) if (t != this) t.isOn = false;
                }
            }
        }
    }

    public class ToggleGroup : MonoBehaviour
    {
        public bool allowSwitchOff;
        // The toggles on active objects that name this group.
        internal IEnumerable<Toggle> Members() { return FindObjectsOfType<Toggle>().Where(t => t.group == this); }
        public bool AnyTogglesOn() { return Members().Any(t => t.isOn); }
        public IEnumerable<Toggle> ActiveToggles() { return Members().Where(t => t.isOn); }
    }

    public class CanvasScaler : MonoBehaviour
    {
        public Vector2 referenceResolution = new Vector2(800f, 600f);
    }

    public class HorizontalLayoutGroup : MonoBehaviour
    {
        public float spacing;
    }

    public class Outline : MonoBehaviour
    {
        public Color effectColor = new Color(0f, 0f, 0f, 0.5f);
    }
}
