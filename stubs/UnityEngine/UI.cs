// A plain stand-in of the Unity engine's UnityEngine.UI: text, input field and slider, with nothing drawn.
using System;
using System.Collections.Generic;

namespace UnityEngine.UI
{
    public class Text : Behaviour
    {
        public string text = "";
    }

    public class InputField : Behaviour
    {
        public string text = "";
    }

    public class Slider : Behaviour
    {
        public class SliderEvent
        {
            readonly List<Action<float>> listeners = new List<Action<float>>();

            public void AddListener(Action<float> call) => listeners.Add(call);

            public void Invoke(float value) => listeners.ForEach(l => l(value));
        }

        float _value;
        public SliderEvent onValueChanged = new SliderEvent();

        /// <summary>onValueChanged fires only when the value changes.</summary>
        public float value
        {
            get => _value;
            set
            {
                if (_value == value)
                    return;
                _value = value;
                onValueChanged.Invoke(value);
            }
        }
    }
}
