// The editor's part: small helpers that build GameObjects as a scene or prefab file would hold
// them. No game logic lives here.
using System;
using System.Collections.Generic;
using Stubs;
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Object = UnityEngine.Object;

namespace Example
{
    /// <summary>
    /// Each helper creates or wires objects directly and returns them, so callers chain them, e.g.
    /// Ui(...).Add&lt;T&gt;(...).
    /// </summary>
    static class Editor
    {
        /// <summary>
        /// The cache means the same name always gives the same Sprite instance, so sprites from
        /// separate calls compare equal by reference.
        /// </summary>
        static readonly Dictionary<string, Sprite> art = new Dictionary<string, Sprite>();

        /// <summary>A blank placeholder asset with this name.</summary>
        public static Sprite Art(string name)
        {
            // A null name gives a null sprite. This is how Picture without a sprite name leaves
            // the Image empty.
            if (name == null) return null;
            // The first request for a name creates and stores the sprite; later requests return
            // that same one.
            if (!art.TryGetValue(name, out var s)) art[name] = s = new Sprite { name = name };
            return s;
        }

        public static GameObject Obj(string name, Transform parent = null, float x = 0, float y = 0, string tag = null, bool active = true)
        {
            var g = new GameObject(name);
            return Place(g, parent, x, y, tag, active);
        }

        public static GameObject Ui(string name, Transform parent, bool active = true)
        {
            // UI objects carry a RectTransform from the start, unlike Obj.
            var g = new GameObject(name, typeof(RectTransform));
            return Place(g, parent, 0, 0, null, active);
        }

        static GameObject Place(GameObject g, Transform parent, float x, float y, string tag, bool active)
        {
            if (tag != null) g.tag = tag;
            // Because of the false argument, the local position set next is taken relative to the
            // parent.
            if (parent != null) g.transform.SetParent(parent, false);
            // z is always 0, and the position is set after parenting.
            g.transform.localPosition = new Vector3(x, y);
            // The object is activated or deactivated last, after its tag, parent and position are
            // set.
            g.SetActive(active);
            return g;
        }

        public static T Add<T>(this GameObject g, Action<T> set = null) where T : Component
        {
            // The set callback runs right after AddComponent, before the component is returned.
            var c = g.AddComponent<T>();
            set?.Invoke(c);
            return c;
        }

        /// <summary>Sets a [SerializeField] private field, as the inspector does.</summary>
        public static void Field(object target, string name, object value) =>
            target.GetType().GetField(name, System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Public).SetValue(target, value);

        public static TextMeshProUGUI Label(Transform parent, string name, string text = "", bool active = true) =>
            Ui(name, parent, active).Add<TextMeshProUGUI>(t => t.text = text);

        /// <summary>
        /// y is a local offset above the parent, e.g. 0.8 for an enemy's name.
        /// </summary>
        public static TextMeshPro WorldLabel(Transform parent, string name, string text = "", float y = 0) =>
            Obj(name, parent, 0, y).Add<TextMeshPro>(t => t.text = text);

        public static Image Picture(Transform parent, string name, string sprite = null, bool active = true) =>
            Ui(name, parent, active).Add<Image>(i => i.sprite = Art(sprite));

        public static Slider Bar(Transform parent, string name) => Ui(name, parent).Add<Slider>();

        /// <summary>A button wired to target.method(argument) as in the inspector.</summary>
        public static Button Btn(Transform parent, string name, Object target, string method, object argument = null, bool active = true)
        {
            // Each button also gets an Image and a child label named "Text" that shows the
            // button's own name.
            var b = Ui(name, parent, active).Add<Button>();
            b.gameObject.Add<Image>();
            Label(b.transform, "Text", name);
            // With a null target, no listener is added; InventoryUi builds its use and detail
            // buttons this way.
            if (target != null)
            {
                // A null argument picks the overload without an argument, so a listener can never
                // be given null as its argument.
                if (argument == null) b.onClick.AddPersistentListener(target, method);
                else b.onClick.AddPersistentListener(target, method, argument);
            }
            return b;
        }

        public static void OnEvent(GameObject g, EventTriggerType type, Object target, string method, object argument = null)
        {
            // An existing EventTrigger is reused, so repeated calls add entries to one list.
            var trigger = g.GetComponent<EventTrigger>() ?? g.Add<EventTrigger>();
            var entry = new EventTrigger.Entry { eventID = type };
            if (argument == null) entry.callback.AddPersistentListener(target, method);
            else entry.callback.AddPersistentListener(target, method, argument);
            trigger.triggers.Add(entry);
        }

        /// <summary>
        /// The offset is in the object's local space; both callers here pass true for trigger.
        /// </summary>
        public static BoxCollider2D Box(GameObject g, float w, float h, bool trigger, float ox = 0, float oy = 0) =>
            g.Add<BoxCollider2D>(b => { b.size = new Vector2(w, h); b.isTrigger = trigger; b.offset = new Vector2(ox, oy); });

        /// <summary>An animation event on the object's Animator: method after time s of the clip or trigger `on` ("" = appearing).</summary>
        public static void AnimEvent(Animator a, string on, float time, string method, bool loop = false) =>
            a.events.Add(new AnimationEventStub { on = on, time = time, method = method, loop = loop });

        /// <summary>
        /// Returns null when nothing is registered under the name.
        /// </summary>
        public static GameObject Prefab(string name) => Host.Prefabs.TryGetValue(name, out var p) ? p : null;

        public static GameObject Register(GameObject prefab)
        {
            // A second prefab with the same name replaces the first.
            Host.Prefabs[prefab.name] = prefab;
            return prefab;
        }
    }
}
