// Stand-in for Unity's UI components (UnityEngine.UI) and UnityEvent: they keep their values; a
// Toggle's onValueChanged listeners run when its isOn changes (the host's press calls a button's
// handler by name).
using System;
using System.Collections.Generic;

namespace UnityEngine.Events
{
    public delegate void UnityAction<T0>(T0 arg0);

    public abstract class UnityEventBase
    {
        internal readonly List<Delegate> calls = new List<Delegate>();

        /// <summary>A copy for a clone: listeners on objects of the cloned hierarchy point at their
        /// copies, as Unity remaps the listeners set in a prefab.</summary>
        internal UnityEventBase CloneWith(Func<object, object> remap)
        {
            var copy = (UnityEventBase)Activator.CreateInstance(GetType());
            foreach (var d in calls)
            {
                var target = d.Target == null ? null : remap(d.Target);
                copy.calls.Add(ReferenceEquals(target, d.Target) ? d : Delegate.CreateDelegate(d.GetType(), target, d.Method));
            }
            return copy;
        }
    }

    public class UnityEvent<T0> : UnityEventBase
    {
        public void AddListener(UnityAction<T0> call) => calls.Add(call);

        public void Invoke(T0 arg)
        {
            foreach (UnityAction<T0> l in calls.ToArray())
            {
                l(arg);
            }
        }
    }
}

namespace UnityEngine.UI
{
    using UnityEngine.Events;

    public class Graphic : Behaviour
    {
        public Color color { get; set; } = Color.white;
        public RectTransform rectTransform => (RectTransform)transform;
    }

    public class Image : Graphic
    {
        public Sprite sprite { get; set; }
        public float fillAmount { get; set; } = 1f;
    }

    public class Text : Graphic
    {
        string textValue = "";

        /// <summary>As in Unity, null is kept as an empty string.</summary>
        public string text { get => textValue; set => textValue = value ?? ""; }
        public int fontSize { get; set; } = 14;
    }

    public class Selectable : Behaviour
    {
        public bool interactable { get; set; } = true;
    }

    public class Button : Selectable
    {
    }

    public class Toggle : Selectable
    {
        public class ToggleEvent : UnityEvent<bool>
        {
        }

        bool on;
        public ToggleEvent onValueChanged { get; set; } = new ToggleEvent();

        public bool isOn
        {
            get => on;
            set
            {
                if (on != value)
                {
                    on = value;
                    onValueChanged.Invoke(value);
                }
            }
        }
    }

    public class InputField : Selectable
    {
        public string text { get; set; } = "";
    }

    public class Outline : Behaviour
    {
    }
}
