// Stand-in for Unity's UI (UnityEngine.UI Image, Text, Button, Slider; UnityEngine.Events
// UnityEvent): components that keep what is set on them, events that call their listeners.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.Events
{
    public delegate void UnityAction<T0>(T0 arg0);

    public class UnityEvent
    {
    }

    public class UnityEvent<T0>
    {
        readonly List<UnityAction<T0>> listeners = new List<UnityAction<T0>>();
        public void AddListener(UnityAction<T0> call) { listeners.Add(call); }
        public void RemoveListener(UnityAction<T0> call) { listeners.Remove(call); }
        public void Invoke(T0 arg0) { foreach (UnityAction<T0> call in listeners.ToList()) call(arg0); }
    }
}

namespace UnityEngine.UI
{
    using UnityEngine.Events;

    public class Image : Behaviour
    {
        float fill = 1f;
        public Sprite sprite;
        public Color color = Color.white;
        public float fillAmount { get { return fill; } set { fill = Mathf.Clamp01(value); } }
        /// <summary>
        /// Does nothing here, while Unity resizes the image to its sprite's size.
        /// </summary>
        public void SetNativeSize() { }
    }

    public class Text : Behaviour
    {
        public string text = "";
        public Color color = Color.white;
    }

    public class Button : Behaviour
    {
        public bool interactable = true;
    }

    public class Slider : Behaviour
    {
        float current;
        public UnityEvent<float> onValueChanged = new UnityEvent<float>();

        /// <summary>A change raises onValueChanged.</summary>
        public float value
        {
            get { return current; }
            set
            {
                // Clamps to 0..1 because this stub has no minValue or maxValue, unlike Unity's
                // Slider.
                float v = Mathf.Clamp01(value);
                if (v == current) return;
                current = v;
                onValueChanged.Invoke(v);
            }
        }
    }
}
