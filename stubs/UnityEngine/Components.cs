// Stand-in for UnityEngine's built-in components (Camera, SpriteRenderer, Animator, Animation,
// AudioSource, TrailRenderer, CanvasGroup), 2D physics (Rigidbody2D, BoxCollider2D, Physics2D) and
// Input, with only the members the game's scripts call. Not Unity's code.
using System;
using System.Collections.Generic;
using System.Linq;
using Stubs;

namespace UnityEngine
{
    public class Sprite : Object { }
    public class RuntimeAnimatorController : Object { }

    public class Camera : Behaviour
    {
        /// <summary>
        /// The screen is fixed at 1920 by 1080 here, while Unity uses the real screen size; with
        /// the default orthographicSize of 5, one world unit spans 1080 / 10 = 108 pixels, and the
        /// mapping ignores the camera's rotation.
        /// </summary>
        public const int ScreenWidth = 1920, ScreenHeight = 1080;
        public float orthographicSize = 5f;

        /// <summary>The enabled camera tagged MainCamera in the current client's world.</summary>
        public static Camera main => World.current.FindAll<Camera>().FirstOrDefault(c => c.enabled && c.CompareTag("MainCamera"));

        float PixelsPerUnit => ScreenHeight / (2f * orthographicSize);

        public Vector3 WorldToScreenPoint(Vector3 p)
        {
            Vector3 c = transform.position;
            return new Vector3((p.x - c.x) * PixelsPerUnit + ScreenWidth / 2f, (p.y - c.y) * PixelsPerUnit + ScreenHeight / 2f, p.z - c.z);
        }

        public Vector3 ScreenToWorldPoint(Vector3 s)
        {
            Vector3 c = transform.position;
            return new Vector3((s.x - ScreenWidth / 2f) / PixelsPerUnit + c.x, (s.y - ScreenHeight / 2f) / PixelsPerUnit + c.y, s.z + c.z);
        }
    }

    public class SpriteRenderer : Behaviour
    {
        public Sprite sprite;
        public Color color = Color.white;
        public int sortingOrder;
    }

    public class TrailRenderer : Behaviour { }

    public class AudioSource : Behaviour
    {
        public bool isPlaying;
        /// <summary>
        /// Play only raises the flag and makes no sound, so isPlaying stays true until Stop is
        /// called, unlike Unity, where it turns false by itself when a non-looping clip ends.
        /// </summary>
        public void Play() => isPlaying = true;
        public void Stop() => isPlaying = false;
    }

    public class CanvasGroup : Behaviour
    {
        public float alpha = 1f;
        public bool blocksRaycasts = true;
    }

    /// <summary>
    /// An animation event as the editor stores it on a clip: after `time` seconds from the clip or
    /// trigger named `on` (or from the object's appearance when `on` is ""), `method` is sent to the
    /// scripts on the object; a looping clip sends it again every `time` seconds.
    /// </summary>
    [Serializable]
    public class AnimationEventStub
    {
        public string on = "";
        public float time;
        public string method;
        public bool loop;
    }

    public class Animator : Behaviour
    {
        public RuntimeAnimatorController runtimeAnimatorController;
        public List<AnimationEventStub> events = new List<AnimationEventStub>();
        public string lastTrigger = "";
        [NonSerialized] public readonly Dictionary<string, float> floats = new Dictionary<string, float>();

        public void SetTrigger(string name) { lastTrigger = name; Stubs.AnimationEvents.Fire(this, events, name); }
        public void SetFloat(string name, float value) => floats[name] = value;
        public float GetFloat(string name) => floats.TryGetValue(name, out var v) ? v : 0f;
        internal override void Attached() => Stubs.AnimationEvents.Fire(this, events, "");
    }

    public class Animation : Behaviour
    {
        public string clip = "";
        public string playing = "";
        public List<AnimationEventStub> events = new List<AnimationEventStub>();

        public bool Play() => Play(clip);
        /// <summary>
        /// This always returns true, even for a name that is no clip, while Unity's Animation.Play
        /// returns false when the clip can't be played.
        /// </summary>
        public bool Play(string name) { playing = name; Stubs.AnimationEvents.Fire(this, events, name); return true; }
        internal override void Attached() => Stubs.AnimationEvents.Fire(this, events, "");
    }

    public enum ForceMode2D { Force, Impulse }

    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
        public float mass = 1f;
        [NonSerialized] internal Vector2 force;

        public void AddForce(Vector2 f, ForceMode2D mode = ForceMode2D.Force)
        {
            if (mode == ForceMode2D.Impulse) velocity += f / mass; else force += f;
        }
    }

    public class Collider2D : Behaviour
    {
        public bool isTrigger;
        public Vector2 offset;

        internal Rigidbody2D GetBody()
        {
            for (var t = transform; t != null; t = t.parent)
            {
                var rb = t.GetComponent<Rigidbody2D>();
                if (rb != null) return rb;
            }
            return null;
        }

        internal virtual (Vector2 min, Vector2 max) Bounds() { var p = (Vector2)transform.position; return (p, p); }

        internal bool Overlaps(Collider2D other)
        {
            var (a0, a1) = Bounds();
            var (b0, b1) = other.Bounds();
            return a0.x <= b1.x && b0.x <= a1.x && a0.y <= b1.y && b0.y <= a1.y;
        }

        internal bool Contains(Vector2 p)
        {
            var (a0, a1) = Bounds();
            return a0.x <= p.x && p.x <= a1.x && a0.y <= p.y && p.y <= a1.y;
        }
    }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size = new Vector2(1, 1);

        /// <summary>The axis-aligned box around the turned and scaled box.</summary>
        internal override (Vector2 min, Vector2 max) Bounds()
        {
            Vector2 c = transform.TransformPoint(offset);
            Vector3 s = transform.lossyScale;
            float hx = Math.Abs(size.x * s.x) / 2, hy = Math.Abs(size.y * s.y) / 2;
            float angle = transform.rotation.eulerAngles.z * Mathf.Deg2Rad;
            float cos = Math.Abs((float)Math.Cos(angle)), sin = Math.Abs((float)Math.Sin(angle));
            // Overlap and point tests use only this enclosing box, so a turned box reaches further
            // than Unity's exact shape test would: a 1 by 1 box turned 45° gets half-extents of
            // about 0.707 instead of 0.5.
            var e = new Vector2(cos * hx + sin * hy, sin * hx + cos * hy);
            return (c - e, c + e);
        }
    }

    public class Collision2D
    {
        public readonly Collider2D collider;
        public Collision2D(Collider2D collider) { this.collider = collider; }
        public GameObject gameObject => collider.gameObject;
        public Transform transform => collider.transform;
    }

    public struct RaycastHit2D
    {
        public Collider2D collider;
        public Transform transform => collider == null ? null : collider.transform;
    }

    public static class Physics2D
    {
        static readonly bool[,] ignored = new bool[32, 32];

        public static void IgnoreLayerCollision(int layer1, int layer2, bool ignore = true)
        {
            ignored[layer1, layer2] = ignore;
            ignored[layer2, layer1] = ignore;
        }

        internal static bool IgnoresLayers(int a, int b) => ignored[a, b];

        /// <summary>With a zero direction: the collider at the point, solid ones before triggers.</summary>
        public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction)
        {
            // The direction is ignored and only colliders that contain the origin count, while
            // Unity casts a ray along the direction and returns the first collider it meets.
            var hits = World.current.colliders.Where(c => !c.destroyed && c.enabled && c.gameObject.activeInHierarchy && c.Contains(origin));
            return new RaycastHit2D { collider = hits.OrderBy(c => c.isTrigger).FirstOrDefault() };
        }
    }

    public enum KeyCode { None, Space, Return, Escape, UpArrow, DownArrow, LeftArrow, RightArrow, A, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z }

    /// <summary>Each client's own keys and mouse (see Stubs.InputState).</summary>
    public static class Input
    {
        static InputState State => World.current.input;

        static string Name(KeyCode k) => k switch
        {
            KeyCode.UpArrow => "up",
            KeyCode.DownArrow => "down",
            KeyCode.LeftArrow => "left",
            KeyCode.RightArrow => "right",
            _ => k.ToString().ToLowerInvariant(),
        };

        public static Vector3 mousePosition => State.mousePosition;
        public static bool GetKeyDown(string name) => State.down.Contains(name.ToLowerInvariant());
        public static bool GetKeyDown(KeyCode key) => GetKeyDown(Name(key));
        public static bool GetKey(string name) => State.held.Contains(name.ToLowerInvariant());
        public static bool GetMouseButtonDown(int button) => State.down.Contains("mouse" + button);
        public static bool GetMouseButton(int button) => State.held.Contains("mouse" + button);

        public static float GetAxisRaw(string axis)
        {
            bool Held(string a, string b) => State.held.Contains(a) || State.held.Contains(b);
            // Any axis other than Horizontal and Vertical gives 0 here, where Unity throws an
            // ArgumentException for an axis that is not set up in the Input Manager.
            return axis switch
            {
                "Horizontal" => (Held("d", "right") ? 1 : 0) - (Held("a", "left") ? 1 : 0),
                "Vertical" => (Held("w", "up") ? 1 : 0) - (Held("s", "down") ? 1 : 0),
                _ => 0,
            };
        }
    }
}

namespace Stubs
{
    internal static class AnimationEvents
    {
        internal static void Fire(UnityEngine.Component c, List<UnityEngine.AnimationEventStub> events, string on)
        {
            if (!c.awoken) return;
            foreach (var e in events)
                if (e.on == on) c.gameObject.world.Schedule(e.time, c.gameObject, e.method, e.loop ? e.time : 0);
        }
    }
}
