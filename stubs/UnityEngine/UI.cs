// Stand-in for the Unity engine: UnityEngine.UI, UnityEngine.Events and UnityEngine.EventSystems as
// the game uses them. Not Unity's code; nothing is drawn.
using System;
using System.Collections.Generic;

namespace UnityEngine.Events
{
    public delegate void UnityAction();
    public delegate void UnityAction<T0>(T0 arg0);

    public abstract class UnityEventBase
    {
        internal abstract UnityEventBase Copy(Dictionary<object, object> map);
    }

    public class UnityEvent : UnityEventBase
    {
        List<UnityAction> listeners = new List<UnityAction>();

        public void AddListener(UnityAction call) { listeners.Add(call); }
        public void RemoveListener(UnityAction call) { listeners.RemoveAll(l => l == call); }
        public void RemoveAllListeners() { listeners.Clear(); }

        public void Invoke()
        {
            foreach (UnityAction l in listeners.ToArray())
            {
                try { l(); }
                catch (Exception e) { Engine.LogException(e); }
            }
        }

        internal override UnityEventBase Copy(Dictionary<object, object> map)
        {
            UnityEvent e = (UnityEvent)MemberwiseClone();
            e.listeners = (List<UnityAction>)Engine.Remap(listeners, map);
            return e;
        }
    }

    public class UnityEvent<T0> : UnityEventBase
    {
        List<UnityAction<T0>> listeners = new List<UnityAction<T0>>();

        public void AddListener(UnityAction<T0> call) { listeners.Add(call); }
        public void RemoveListener(UnityAction<T0> call) { listeners.RemoveAll(l => l == call); }
        public void RemoveAllListeners() { listeners.Clear(); }

        public void Invoke(T0 arg0)
        {
            foreach (UnityAction<T0> l in listeners.ToArray())
            {
                try { l(arg0); }
                catch (Exception e) { Engine.LogException(e); }
            }
        }

        internal override UnityEventBase Copy(Dictionary<object, object> map)
        {
            UnityEvent<T0> e = (UnityEvent<T0>)MemberwiseClone();
            e.listeners = (List<UnityAction<T0>>)Engine.Remap(listeners, map);
            return e;
        }
    }
}

namespace UnityEngine.EventSystems
{
    /// <summary>The text host has no UI rectangles: the pointer is never over UI.</summary>
    public class EventSystem
    {
        public static EventSystem current = new EventSystem();
        public bool IsPointerOverGameObject() { return false; }
        public bool IsPointerOverGameObject(int pointerId) { return false; }
    }
}

namespace UnityEngine.UI
{
    using UnityEngine.Events;

    public class Graphic : Behaviour
    {
        public Color color = Color.white;
    }

    public class Text : Graphic
    {
        string value = "";
        public TextAnchor alignment;

        public string text
        {
            get { return value; }
            set
            {
                string old = this.value;
                this.value = value;
                if (old != value) Engine.Notify(this, "text", old, value);
            }
        }
    }

    public class Image : Graphic
    {
        Sprite current;
        public float fillAmount = 1f;

        public Sprite sprite
        {
            get { return current; }
            set { current = Sprite.Changed(this, current, value); }
        }
    }

    public class Selectable : Behaviour
    {
        /// <summary>
        /// A plain field here; in Unity setting interactable also updates the selectable's
        /// transition state.
        /// </summary>
        public bool interactable = true;
        public Image image { get { return GetComponent<Image>(); } }
    }

    public class Button : Selectable
    {
        public class ButtonClickedEvent : UnityEvent { }

        public ButtonClickedEvent onClick = new ButtonClickedEvent();
    }

    public class Toggle : Selectable
    {
        public class ToggleEvent : UnityEvent<bool> { }

        bool on;
        public ToggleEvent onValueChanged = new ToggleEvent();

        public bool isOn
        {
            get { return on; }
            set
            {
                if (on == value) return;
                on = value;
                Engine.Notify(this, "isOn", !value, value);
                onValueChanged.Invoke(value);
            }
        }
    }

    public class Slider : Selectable
    {
        public class SliderEvent : UnityEvent<float> { }

        float current;
        float min;
        float max = 1f;
        public SliderEvent onValueChanged = new SliderEvent();

        public float minValue { get { return min; } set { min = value; this.value = current; } }
        public float maxValue { get { return max; } set { max = value; this.value = current; } }

        public float value
        {
            get { return current; }
            set
            {
                float v = Mathf.Clamp(value, min, max);
                if (v == current) return;
                current = v;
                onValueChanged.Invoke(v);
            }
        }
    }
}
