// Stand-in for the Unity engine (not Unity's code): UI widgets and events.
using System;
using System.Collections.Generic;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine.Events
{
    public delegate void UnityAction();
    public delegate void UnityAction<T0>(T0 arg0);

    [Serializable]
    public class UnityEvent
    {
        private readonly List<UnityAction> listeners = new List<UnityAction>();
        public void AddListener(UnityAction call) => listeners.Add(call);
        public void RemoveAllListeners() => listeners.Clear();
        public void Invoke() { foreach (var l in listeners.ToArray()) l(); }
    }

    [Serializable]
    public class UnityEvent<T0>
    {
        private readonly List<UnityAction<T0>> listeners = new List<UnityAction<T0>>();
        public void AddListener(UnityAction<T0> call) => listeners.Add(call);
        public void RemoveAllListeners() => listeners.Clear();
        public void Invoke(T0 arg) { foreach (var l in listeners.ToArray()) l(arg); }
    }
}

namespace UnityEngine.UI
{
    public class Graphic : UIBehaviour { public Color color = Color.white; }

    public class Text : Graphic { public string text = ""; }

    public class Image : Graphic
    {
        public Sprite sprite;
        public float fillAmount = 1f;
    }

    public class Selectable : UIBehaviour { public bool interactable = true; }

    public class Button : Selectable
    {
        [Serializable] public class ButtonClickedEvent : UnityEvent { }
        public ButtonClickedEvent onClick = new ButtonClickedEvent();
    }

    /// <summary>Value kept within minValue..maxValue, as Unity's slider keeps it; onValueChanged hears each change.</summary>
    public class Slider : Selectable
    {
        [Serializable] public class SliderEvent : UnityEvent<float> { }
        public SliderEvent onValueChanged = new SliderEvent();
        private float _min, _max = 1f, _value;
        public float minValue { get => _min; set { _min = value; this.value = _value; } }
        public float maxValue { get => _max; set { _max = value; this.value = _value; } }
        public float value
        {
            get => _value;
            set
            {
                float v = Mathf.Clamp(value, _min, _max);
                if (v == _value) return;
                _value = v;
                onValueChanged.Invoke(v);
            }
        }
    }

    public class InputField : Selectable { public string text { get; set; } = ""; }

    public class HorizontalLayoutGroup : UIBehaviour { }

    /// <summary>An enabled HorizontalLayoutGroup puts its active children side by side by their widths, centred on it.</summary>
    public static class LayoutRebuilder
    {
        public static void ForceRebuildLayoutImmediate(RectTransform layoutRoot)
        {
            var group = layoutRoot.GetComponent<HorizontalLayoutGroup>();
            if (group == null || !group.enabled) return;
            var children = new List<RectTransform>();
            foreach (Transform child in layoutRoot)
                if (child.gameObject.activeSelf && child is RectTransform rect) children.Add(rect);
            float x = 0;
            // Only sizeDelta widths are used in this stub, unlike Unity's layout groups, which
            // also add spacing and padding.
            foreach (var rect in children) x -= rect.sizeDelta.x / 2;
            foreach (var rect in children)
            {
                rect.anchoredPosition = new Vector2(x + rect.sizeDelta.x / 2, rect.anchoredPosition.y);
                x += rect.sizeDelta.x;
            }
        }
    }
}
