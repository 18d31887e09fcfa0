// Stand-in for UnityEngine.Events, UnityEngine.EventSystems and UnityEngine.UI, with only the
// members the game's scripts call. Persistent calls are what the editor stores when a button or an
// event trigger is wired in the inspector; they survive Instantiate, runtime listeners do not.
using System;
using System.Collections.Generic;
using Stubs;

namespace UnityEngine.Events
{
    public delegate void UnityAction();
    public delegate void UnityAction<T0>(T0 arg0);

    [Serializable]
    public class PersistentCall
    {
        public Object target;
        public string method;
        public object argument;
        public bool hasArgument;

        internal void Invoke(object dynamicArgument, bool hasDynamic)
        {
            if (!target) return;
            if (hasArgument) World.Call(target, method, argument);
            else if (hasDynamic && World.FindMethod(target.GetType(), method, 1) != null) World.Call(target, method, dynamicArgument);
            else World.Call(target, method);
        }
    }

    public class UnityEventBase
    {
        public List<PersistentCall> persistentCalls = new List<PersistentCall>();

        /// <summary>Wires a call as the inspector would (editor side of the stand-in, not Unity's runtime API).</summary>
        public void AddPersistentListener(Object target, string method) =>
            persistentCalls.Add(new PersistentCall { target = target, method = method });

        public void AddPersistentListener(Object target, string method, object argument) =>
            persistentCalls.Add(new PersistentCall { target = target, method = method, argument = argument, hasArgument = true });
    }

    public class UnityEvent : UnityEventBase
    {
        [NonSerialized] readonly List<UnityAction> listeners = new List<UnityAction>();
        public void AddListener(UnityAction call) => listeners.Add(call);
        public void RemoveAllListeners() => listeners.Clear();

        public void Invoke()
        {
            foreach (var p in persistentCalls.ToArray()) p.Invoke(null, false);
            foreach (var l in listeners.ToArray()) World.Safe(() => l());
        }
    }

    public class UnityEvent<T0> : UnityEventBase
    {
        [NonSerialized] readonly List<UnityAction<T0>> listeners = new List<UnityAction<T0>>();
        public void AddListener(UnityAction<T0> call) => listeners.Add(call);
        public void RemoveAllListeners() => listeners.Clear();

        public void Invoke(T0 arg0)
        {
            foreach (var p in persistentCalls.ToArray()) p.Invoke(arg0, true);
            foreach (var l in listeners.ToArray()) World.Safe(() => l(arg0));
        }
    }
}

namespace UnityEngine.EventSystems
{
    public class BaseEventData { }

    public struct RaycastResult
    {
        public GameObject gameObject;
    }

    public class PointerEventData : BaseEventData
    {
        public Vector2 delta;
        public Vector2 position;
        public RaycastResult pointerCurrentRaycast;
        public PointerEventData(EventSystem eventSystem) { }
    }

    public interface IEventSystemHandler { }
    public interface IPointerDownHandler : IEventSystemHandler { void OnPointerDown(PointerEventData eventData); }
    public interface IBeginDragHandler : IEventSystemHandler { void OnBeginDrag(PointerEventData eventData); }
    public interface IDragHandler : IEventSystemHandler { void OnDrag(PointerEventData eventData); }
    public interface IEndDragHandler : IEventSystemHandler { void OnEndDrag(PointerEventData eventData); }

    public enum EventTriggerType { PointerEnter, PointerExit }

    public class EventTrigger : Behaviour
    {
        [Serializable]
        public class TriggerEvent : UnityEngine.Events.UnityEvent<BaseEventData> { }

        [Serializable]
        public class Entry
        {
            public EventTriggerType eventID;
            public TriggerEvent callback = new TriggerEvent();
        }

        public List<Entry> triggers = new List<Entry>();
    }

    public class EventSystem : Behaviour
    {
        public static EventSystem current => Object.FindObjectOfType<EventSystem>();

        /// <summary>True while the pointer rests on the UI element that was just clicked.</summary>
        public bool IsPointerOverGameObject() => World.current.input.pointerOverUI;
    }
}

namespace UnityEngine.UI
{
    public class Graphic : Behaviour
    {
        public Color color = Color.white;
    }

    public class Image : Graphic
    {
        public Sprite sprite;
        /// <summary>
        /// This is a plain field with no clamping, while Unity's Image.fillAmount clamps what is
        /// set to the range 0 to 1.
        /// </summary>
        public float fillAmount = 1f;
    }

    public class Button : Behaviour
    {
        [Serializable]
        public class ButtonClickedEvent : UnityEngine.Events.UnityEvent { }

        public ButtonClickedEvent onClick = new ButtonClickedEvent();
        public bool interactable = true;
    }

    public class Slider : Behaviour
    {
        public float minValue, maxValue = 1f;
        float current;
        /// <summary>
        /// Setting value clamps it as Unity does but raises no event, while Unity's Slider invokes
        /// onValueChanged when the value changes.
        /// </summary>
        public float value { get => current; set => current = Mathf.Clamp(value, minValue, maxValue); }
    }
}

namespace UnityEngine.Playables { }

namespace TMPro
{
    using UnityEngine;

    // Stand-in for TextMesh Pro's text and input field types.
    public class TMP_Text : Behaviour
    {
        public string text = "";
        public Color color = Color.white;
    }

    public class TextMeshPro : TMP_Text { }
    public class TextMeshProUGUI : TMP_Text { }

    public class TMP_InputField : Behaviour
    {
        public string text = "";
        [NonSerialized] bool focused;

        /// <summary>True while the player is typing into the field.</summary>
        public bool isFocused => focused;
        public void ActivateInputField() => focused = true;
        public void DeactivateInputField(bool clearSelection = false) => focused = false;
    }
}

namespace Unity.Mathematics
{
    // Stand-in for Unity.Mathematics' quaternion, which the scripts pass where a Quaternion goes.
    public struct quaternion
    {
        public float x, y, z, w;
        public static readonly quaternion identity = new quaternion { w = 1 };
        public static implicit operator UnityEngine.Quaternion(quaternion q) => new UnityEngine.Quaternion(q.x, q.y, q.z, q.w);
    }
}
