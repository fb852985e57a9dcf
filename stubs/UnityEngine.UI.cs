// Stand-in for Unity's UI (UnityEngine.UI) and its events (UnityEngine.Events): the components keep
// their state, which the example's screen shows, and invoke their listeners as Unity's do.
using System;
using System.Collections.Generic;

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    public delegate void UnityAction<T0>(T0 arg0);

    [Serializable]
    public class UnityEvent
    {
        readonly List<UnityAction> listeners = new List<UnityAction>();

        public void AddListener(UnityAction call)
        {
            listeners.Add(call);
        }

        public void Invoke()
        {
            foreach (UnityAction call in listeners.ToArray())
                call();
        }
    }

    [Serializable]
    public class UnityEvent<T0>
    {
        readonly List<UnityAction<T0>> listeners = new List<UnityAction<T0>>();

        public void AddListener(UnityAction<T0> call)
        {
            listeners.Add(call);
        }

        public void Invoke(T0 arg0)
        {
            foreach (UnityAction<T0> call in listeners.ToArray())
                call(arg0);
        }
    }
}

namespace UnityEngine.UI
{
    using UnityEngine.Events;

    public class Text : MonoBehaviour
    {
        public string text { get; set; } = string.Empty;

        // The alpha a cross-fade goes to; the text is seen at it at once.
        public float alpha { get; private set; } = 1f;

        public RectTransform rectTransform
        {
            get { return (RectTransform)transform; }
        }

        public void CrossFadeAlpha(float alpha, float duration, bool ignoreTimeScale)
        {
            this.alpha = alpha;
        }
    }

    public class Image : MonoBehaviour
    {
        public Sprite sprite { get; set; }
    }

    public class Button : MonoBehaviour
    {
        public UnityEvent onClick { get; } = new UnityEvent();
        public bool interactable { get; set; } = true;
    }

    public class Slider : MonoBehaviour
    {
        float current;

        public UnityEvent<float> onValueChanged { get; } = new UnityEvent<float>();

        // Setting a new value invokes onValueChanged.
        public float value
        {
            get { return current; }
            // No clamping happens here. Unity's Slider clamps the value to its minValue to
            // maxValue range (0 to 1 by default), but this stub keeps any float as it is set.
            set
            {
                if (current == value)
                    return;
                current = value;
                onValueChanged.Invoke(value);
            }
        }
    }

    public class InputField : MonoBehaviour
    {
        public string text { get; set; } = string.Empty;
        public UnityEvent<string> onEndEdit { get; } = new UnityEvent<string>();
    }

    public class GridLayoutGroup : MonoBehaviour
    {
    }
}
