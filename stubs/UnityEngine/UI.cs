// Stand-in for UnityEngine.UI (Button, Toggle, Slider, CanvasScaler), UnityEngine.Events and
// TextMeshPro's TMPro.TextMeshProUGUI: Unity cannot run here. Nothing is drawn; the host reads the
// values and invokes the events a click would raise.
using System.Collections.Generic;

namespace UnityEngine.Events
{
    public delegate void UnityAction();
    public delegate void UnityAction<T0>(T0 arg0);

    public class UnityEvent
    {
        private readonly List<UnityAction> _listeners = new List<UnityAction>();

        public void AddListener(UnityAction call) => _listeners.Add(call);

        public void Invoke()
        {
            foreach (var listener in _listeners.ToArray())
                listener();
        }
    }

    public class UnityEvent<T0>
    {
        private readonly List<UnityAction<T0>> _listeners = new List<UnityAction<T0>>();

        public void AddListener(UnityAction<T0> call) => _listeners.Add(call);

        public void Invoke(T0 arg0)
        {
            foreach (var listener in _listeners.ToArray())
                listener(arg0);
        }
    }
}

namespace UnityEngine.UI
{
    using UnityEngine.Events;

    public class Button : Behaviour
    {
        public UnityEvent onClick { get; } = new UnityEvent();
    }

    public class Toggle : Behaviour
    {
        private bool _isOn;

        public UnityEvent<bool> onValueChanged { get; } = new UnityEvent<bool>();

        /// <summary>As in Unity, a change raises onValueChanged, from code too.</summary>
        public bool isOn
        {
            get => _isOn;
            set
            {
                if (_isOn == value)
                    return;
                _isOn = value;
                onValueChanged.Invoke(value);
            }
        }
    }

    public class Slider : Behaviour
    {
        private float _value;

        public float minValue;
        public float maxValue = 1f;

        public float value
        {
            get => _value;
            // Clamps the value into the range as Unity's Slider does, but this stub has no
            // onValueChanged, so setting the value raises nothing, where Unity's Slider raises
            // onValueChanged whenever the value changes.
            set => _value = Mathf.Clamp(value, minValue, maxValue);
        }
    }

    public class CanvasScaler : Behaviour
    {
        public float scaleFactor = 1f;
    }
}

namespace TMPro
{
    public class TextMeshProUGUI : UnityEngine.Behaviour
    {
        public string text = "";
    }
}
