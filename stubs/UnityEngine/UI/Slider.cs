// Stands in for the Unity engine: Slider, a value kept between its min and max that reports changes.
using System;
using UnityEngine.Events;

namespace UnityEngine.UI
{
    public class Slider : Selectable
    {
        [Serializable]
        public class SliderEvent : UnityEvent<float> { }

        float min;
        float max = 1f;
        float current;
        bool whole;

        public SliderEvent onValueChanged { get; set; } = new SliderEvent();
        public float minValue { get { return min; } set { if (min == value) return; min = value; Set(current); } }
        public float maxValue { get { return max; } set { if (max == value) return; max = value; Set(current); } }
        public bool wholeNumbers { get { return whole; } set { if (whole == value) return; whole = value; Set(current); } }
        public virtual float value { get { return whole ? Mathf.Round(current) : current; } set { Set(value); } }

        void Set(float input)
        {
            float v = Mathf.Clamp(input, min, max);
            if (whole) v = Mathf.Round(v);
            if (current == v) return;
            current = v;
            onValueChanged.Invoke(v);
        }
    }
}
