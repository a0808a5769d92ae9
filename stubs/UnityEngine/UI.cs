// Stand-in for the Unity engine (not Unity's code): UI value holders, persistent events and
// pointer handlers. The start program plays the event system's part.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Canvas : Behaviour
    {
        public float scaleFactor = 1;
    }

    public class CanvasGroup : Component
    {
        public float alpha = 1;
        public bool blocksRaycasts = true;
    }
}

namespace UnityEngine.Events
{
    // A listener as the editor stores it: a target, a public method and its fixed argument.
    [Serializable]
    public class PersistentCall
    {
        public Object target;
        public string method;
        public object argument;
    }

    public class UnityEvent
    {
        public List<PersistentCall> calls = new List<PersistentCall>();
        public void AddPersistentListener(Object target, string method, object argument = null) =>
            calls.Add(new PersistentCall { target = target, method = method, argument = argument });
        public void Invoke()
        {
            foreach (var c in calls.ToArray())
                if (c.target != null) Engine.Send(c.target, c.method, c.argument == null ? new object[0] : new[] { c.argument });
        }
    }

    public class UnityEvent<T> : UnityEvent { }
}

namespace UnityEngine.UI
{
    public class Image : Behaviour
    {
        public Sprite sprite;
        public Color color = Color.white;
    }

    public struct ColorBlock
    {
        public Color normalColor;
    }

    public class Button : Behaviour
    {
        public bool interactable = true;
        public ColorBlock colors = new ColorBlock { normalColor = Color.white };
        public Events.UnityEvent onClick = new Events.UnityEvent();
    }

    public class Slider : Behaviour
    {
        float current;
        public Events.UnityEvent<float> onValueChanged = new Events.UnityEvent<float>();

        // Within the default range 0..1; a change calls the listeners, as Unity's slider does.
        public float value
        {
            get => current;
            set
            {
                float v = Math.Clamp(value, 0f, 1f);
                if (v == current) return;
                current = v;
                // The new value is not passed on: each listener gets only its stored argument,
                // while Unity's slider hands the value to dynamic float listeners.
                onValueChanged.Invoke();
            }
        }
    }

    public class ScrollRect : Behaviour
    {
        public float verticalNormalizedPosition;
    }
}

namespace UnityEngine.EventSystems
{
    public class PointerEventData
    {
        public Vector2 position;
        public Vector2 delta;
    }

    public interface IPointerEnterHandler { void OnPointerEnter(PointerEventData eventData); }
    public interface IPointerExitHandler { void OnPointerExit(PointerEventData eventData); }
    public interface IPointerClickHandler { void OnPointerClick(PointerEventData eventData); }
    public interface IBeginDragHandler { void OnBeginDrag(PointerEventData eventData); }
    public interface IDragHandler { void OnDrag(PointerEventData eventData); }
    public interface IEndDragHandler { void OnEndDrag(PointerEventData eventData); }
}

namespace TMPro
{
    public class TMP_Text : UnityEngine.Behaviour
    {
        public string text = "";
    }
}
