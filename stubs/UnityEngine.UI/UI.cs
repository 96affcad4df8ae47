// Stand-in for UnityEngine.UI: Button (onClick, image), Image (sprite), Slider, Toggle (onValueChanged
// fires when isOn changes; a toggle of a ToggleGroup turned on turns the group's others off, and the
// group's only toggle on stays on, as with switch-off not allowed) and ScrollRect; they hold state only.
using System.Collections.Generic;
using UnityEngine.Events;

namespace UnityEngine.UI
{
    public class Graphic : Behaviour { }

    public class Image : Graphic
    {
        public Sprite sprite;
    }

    public class Selectable : Behaviour
    {
        public Image image => GetComponent<Image>();
    }

    public class Button : Selectable
    {
        public class ButtonClickedEvent : UnityEvent { }
        public ButtonClickedEvent onClick = new ButtonClickedEvent();
    }

    public class Toggle : Selectable
    {
        public class ToggleEvent : UnityEvent<bool> { }
        public ToggleEvent onValueChanged = new ToggleEvent();
        bool on;
        ToggleGroup inGroup;
        public ToggleGroup group
        {
            get => inGroup;
            set
            {
                inGroup?.toggles.Remove(this);
                inGroup = value;
                inGroup?.toggles.Add(this);
            }
        }
        public bool isOn
        {
            get => on;
            set
            {
                if (on == value) return;
                if (!value && inGroup != null && !inGroup.toggles.Exists(t => t != this && t.on)) return;
                on = value;
                if (value && inGroup != null)
                    foreach (var other in inGroup.toggles.ToArray())
                        if (other != this) other.isOn = false;
                onValueChanged.Invoke(value);
            }
        }
    }

    public class ToggleGroup : Behaviour
    {
        internal readonly List<Toggle> toggles = new List<Toggle>();
    }

    public class Slider : Selectable
    {
        public float minValue;
        public float maxValue = 1;
        float current;
        public float value
        {
            get => current;
            set
            {
                float v = Mathf.Clamp(value, minValue, maxValue);
                if (v == current) return;
                current = v;
            }
        }
    }

    public class ScrollRect : Behaviour { }
}
