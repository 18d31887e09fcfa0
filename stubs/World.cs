// Stand-in engine core, not part of Unity's API: one client's world of GameObjects and the Unity
// rules the scripts rely on (Awake/Start/Update, coroutines, Invoke, animation events, Rigidbody2D
// motion, BoxCollider2D contacts, Destroy at the end of the frame, Instantiate as a deep copy).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Photon.Pun;
using Photon.Realtime;
using UnityEngine;
using Object = UnityEngine.Object;

namespace Stubs
{
    /// <summary>
    /// Runs one client's world frame by frame: queued callbacks, Start, Update, coroutine steps,
    /// due timed calls, body motion and contact messages, then pending destroys, input release and
    /// any queued scene load. Instantiate deep-copies a hierarchy, points references inside the
    /// copy at the copied objects, and copies serialized fields by reflection.
    /// </summary>
    public class InputState
    {
        internal readonly HashSet<string> held = new HashSet<string>(), down = new HashSet<string>(), releaseAfterFrame = new HashSet<string>();
        internal readonly Dictionary<string, double> releaseAt = new Dictionary<string, double>();
        public Vector3 mousePosition = new Vector3(Camera.ScreenWidth / 2f, Camera.ScreenHeight / 2f, 0);
        public bool pointerOverUI;

        /// <summary>Down for the next frame of this client; held for that frame, or for the given seconds.</summary>
        public void Press(string key, double holdUntil = -1)
        {
            key = key.ToLowerInvariant();
            down.Add(key);
            held.Add(key);
            if (holdUntil < 0) releaseAfterFrame.Add(key); else releaseAt[key] = holdUntil;
        }

        internal void EndFrame(double time)
        {
            down.Clear();
            foreach (var k in releaseAfterFrame) held.Remove(k);
            releaseAfterFrame.Clear();
            foreach (var k in releaseAt.Where(p => p.Value <= time + 1e-6).Select(p => p.Key).ToList()) { held.Remove(k); releaseAt.Remove(k); }
            pointerOverUI = false;
        }
    }

    internal class Routine
    {
        internal MonoBehaviour owner;
        internal string name;
        internal IEnumerator body;
        internal bool alive = true;
        internal double resumeAt;
        internal long resumeFrame;
    }

    internal class Timed
    {
        internal double due;
        internal GameObject target;
        internal MonoBehaviour only;
        internal string method;
        internal float loop;
    }

    public class World
    {
        public static World current;
        internal static readonly World assets = new World("assets");

        public readonly string name;
        public double time;
        internal long frame;
        public int scene = -1;
        internal int pendingScene = -1;
        public readonly InputState input = new InputState();

        internal readonly List<GameObject> objects = new List<GameObject>();
        public IReadOnlyList<GameObject> Objects => objects;
        internal readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
        internal readonly List<Collider2D> colliders = new List<Collider2D>();
        internal readonly List<Rigidbody2D> bodies = new List<Rigidbody2D>();
        internal readonly List<Routine> routines = new List<Routine>();
        internal readonly List<Timed> timed = new List<Timed>();
        internal readonly List<Object> toDestroy = new List<Object>();
        internal readonly Dictionary<int, PhotonView> views = new Dictionary<int, PhotonView>();
        readonly HashSet<(Collider2D, Collider2D)> contacts = new HashSet<(Collider2D, Collider2D)>();
        internal bool loading;

        // this client's side of the Photon stand-in
        public readonly Player player = new Player();
        internal Room room;
        internal readonly List<Action> callbacks = new List<Action>();

        public World(string name) { this.name = name; }

        bool Live => this != assets && !loading;

        internal IEnumerable<T> FindAll<T>()
        {
            foreach (var g in objects.ToArray())
                if (!g.destroyed && g.activeInHierarchy)
                    foreach (var c in g.components)
                        if (!c.destroyed && c is T t) yield return t;
        }

        internal void Attach(GameObject g, Component c, bool wake)
        {
            c.owner = g;
            g.components.Add(c);
            if (c is MonoBehaviour mb) behaviours.Add(mb);
            if (wake && Live && g.activeInHierarchy) Wake(c);
        }

        void Wake(Component c)
        {
            if (c.awoken || c.destroyed) return;
            c.awoken = true;
            if (c is Collider2D col) colliders.Add(col);
            if (c is Rigidbody2D rb) bodies.Add(rb);
            c.Attached();
            if (c is MonoBehaviour) Call(c, "Awake");
        }

        /// <summary>Awake for every component of an active object below g that has not woken yet.</summary>
        internal void Awaken(GameObject g)
        {
            if (!Live || g.destroyed || !g.activeInHierarchy) return;
            foreach (var c in g.components.ToArray()) Wake(c);
            foreach (var child in g.transform.children.ToArray()) Awaken(child.gameObject);
        }

        // ---- calling scripts --------------------------------------------------------------

        static readonly Dictionary<(Type, string, int), MethodInfo> methodCache = new Dictionary<(Type, string, int), MethodInfo>();

        public static MethodInfo FindMethod(Type type, string name, int parameters)
        {
            var key = (type, name, parameters);
            if (methodCache.TryGetValue(key, out var found)) return found;
            for (var t = type; t != null && t != typeof(object) && found == null; t = t.BaseType)
                found = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .FirstOrDefault(m => m.Name == name && m.GetParameters().Length == parameters);
            return methodCache[key] = found;
        }

        /// <summary>Calls a script method; a throw is logged, as Unity does, and the frame goes on.</summary>
        internal static object Call(object target, string method, params object[] args)
        {
            var m = FindMethod(target.GetType(), method, args.Length);
            return m == null ? null : Invoke(m, target, args);
        }

        internal static object Invoke(MethodInfo m, object target, object[] args)
        {
            try { return m.Invoke(target, args); }
            catch (TargetInvocationException e) { LogException(e.InnerException ?? e); }
            catch (ArgumentException e) { LogException(e); }
            return null;
        }

        internal static void LogException(Exception e)
        {
            var frame = new System.Diagnostics.StackTrace(e).GetFrames().FirstOrDefault(f => f.GetMethod()?.DeclaringType?.Assembly.GetName().Name == "Game");
            var at = frame == null ? "" : " (at " + frame.GetMethod().DeclaringType.Name + "." + frame.GetMethod().Name + ")";
            Debug.Log(e.GetType().Name + ": " + e.Message + at);
        }

        public static void Safe(Action a)
        {
            try { a(); } catch (Exception e) { LogException(e); }
        }

        /// <summary>Sends a message to every script on the object, as Unity's physics and animation events do.</summary>
        internal static void SendMessage(GameObject g, string method, params object[] args)
        {
            foreach (var c in g.components.ToArray())
                if (c is MonoBehaviour && !c.destroyed) Call(c, method, args);
        }

        // ---- coroutines and timers ----------------------------------------------------------

        internal Coroutine StartRoutine(MonoBehaviour owner, IEnumerator body, string name)
        {
            if (!owner.gameObject.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the game object '" + owner.name + "' is inactive!");
                return null;
            }
            var r = new Routine { owner = owner, name = name, body = body };
            routines.Add(r);
            Step(r);
            return new Coroutine();
        }

        void Step(Routine r)
        {
            bool more;
            try { more = r.body.MoveNext(); }
            catch (Exception e) { LogException(e); more = false; }
            if (!more) { r.alive = false; return; }
            // Any yielded value other than WaitForSeconds resumes on the next frame. So yielding a
            // nested coroutine does not wait for it to finish, unlike Unity, where the outer
            // coroutine waits.
            r.resumeAt = r.body.Current is WaitForSeconds w ? time + w.seconds : time;
            r.resumeFrame = frame + 1;
        }

        internal void Schedule(float delay, GameObject target, string method, float loop, MonoBehaviour only = null) =>
            timed.Add(new Timed { due = time + delay, target = target, method = method, loop = loop, only = only });

        // ---- the frame ---------------------------------------------------------------------

        internal void Frame()
        {
            var previous = current;
            current = this;
            try
            {
                frame++;
                time = frame * (double)Time.frameTime;
                var pending = callbacks.ToArray();
                callbacks.Clear();
                foreach (var cb in pending) Safe(cb);

                foreach (var b in behaviours.ToArray())
                    if (b.awoken && !b.started && !b.destroyed && b.enabled && b.gameObject.activeInHierarchy)
                    {
                        b.started = true;
                        Call(b, "Start");
                    }
                // This loop calls only Start and Update on scripts. It never calls FixedUpdate or
                // LateUpdate, which Unity calls every frame.
                foreach (var b in behaviours.ToArray())
                    if (b.started && !b.destroyed && b.enabled && b.gameObject.activeInHierarchy)
                    {
                        var m = FindMethod(b.GetType(), "Update", 0);
                        if (m != null) Invoke(m, b, Array.Empty<object>());
                    }

                foreach (var r in routines.ToArray())
                {
                    if (!r.alive) continue;
                    if (r.owner.destroyed || !r.owner.gameObject.activeInHierarchy) { r.alive = false; continue; }
                    if (frame >= r.resumeFrame && time >= r.resumeAt - 1e-6) Step(r);
                }
                routines.RemoveAll(r => !r.alive);

                foreach (var t in timed.Where(t => t.due <= time + 1e-6).ToList())
                {
                    timed.Remove(t);
                    if (t.target.destroyed) continue;
                    if (t.only != null) { if (!t.only.destroyed) Call(t.only, t.method); continue; }
                    if (!t.target.activeInHierarchy) continue;
                    SendMessage(t.target, t.method);
                    if (t.loop > 0) Schedule(t.loop, t.target, t.method, t.loop);
                }

                foreach (var rb in bodies.ToArray())
                    if (!rb.destroyed && rb.gameObject.activeInHierarchy)
                    {
                        // Bodies take one step per frame of Time.frameTime, integrating only force
                        // over mass. Unity moves Rigidbody2D in separate fixed physics steps.
                        rb.velocity += rb.force * (Time.frameTime / rb.mass);
                        rb.force = Vector2.zero;
                        rb.transform.position += (Vector3)(rb.velocity * Time.frameTime);
                    }

                Contacts();

                foreach (var o in toDestroy.ToArray()) DestroyNow(o);
                toDestroy.Clear();
                behaviours.RemoveAll(b => b.destroyed);
                colliders.RemoveAll(c => c.destroyed);
                bodies.RemoveAll(b => b.destroyed);

                input.EndFrame(time);
                if (pendingScene >= 0) { int n = pendingScene; pendingScene = -1; LoadScene(n); }
            }
            finally { current = previous; }
        }

        void Contacts()
        {
            var live = colliders.Where(c => !c.destroyed && c.enabled && c.gameObject.activeInHierarchy).ToList();
            var now = new HashSet<(Collider2D, Collider2D)>();
            for (int i = 0; i < live.Count; i++)
                for (int j = i + 1; j < live.Count; j++)
                {
                    Collider2D a = live[i], b = live[j];
                    if (Physics2D.IgnoresLayers(a.gameObject.layer, b.gameObject.layer)) continue;
                    var ba = a.GetBody();
                    if (ba != null && ba == b.GetBody()) continue;
                    if (a.Overlaps(b)) now.Add((a, b));
                }
            foreach (var (a, b) in now.Where(p => !contacts.Contains(p)).ToList())
            {
                // Trigger messages here fire even when neither collider has a Rigidbody2D, while
                // Unity needs a body on at least one side. No Stay messages are sent for pairs
                // that go on touching.
                if (a.isTrigger || b.isTrigger)
                {
                    SendMessage(a.gameObject, "OnTriggerEnter2D", b);
                    SendMessage(b.gameObject, "OnTriggerEnter2D", a);
                }
                else if (a.GetBody() != null || b.GetBody() != null)
                {
                    SendMessage(a.gameObject, "OnCollisionEnter2D", new Collision2D(b));
                    SendMessage(b.gameObject, "OnCollisionEnter2D", new Collision2D(a));
                }
            }
            foreach (var (a, b) in contacts.Where(p => !now.Contains(p)).ToList())
            {
                // Only trigger exits are sent. OnCollisionExit2D never arrives here, though Unity
                // sends it when a collision ends.
                if (!(a.isTrigger || b.isTrigger)) continue;
                if (!a.destroyed && a.gameObject.activeInHierarchy) SendMessage(a.gameObject, "OnTriggerExit2D", b);
                if (!b.destroyed && b.gameObject.activeInHierarchy) SendMessage(b.gameObject, "OnTriggerExit2D", a);
            }
            contacts.Clear();
            contacts.UnionWith(now);
        }

        internal void DestroyNow(Object o)
        {
            if (o.destroyed) return;
            if (o is Component c)
            {
                c.destroyed = true;
                c.Detached();
                c.gameObject.components.Remove(c);
                return;
            }
            var g = (GameObject)o;
            foreach (var child in g.transform.children.ToArray()) DestroyNow(child.gameObject);
            foreach (var comp in g.components) { comp.destroyed = true; comp.Detached(); }
            g.destroyed = true;
            g.transform.parentTransform?.children.Remove(g.transform);
            objects.Remove(g);
        }

        /// <summary>Replaces this client's scene by scene n of the example, then lets the network fill it in.</summary>
        internal void LoadScene(int n)
        {
            var previous = current;
            current = this;
            try
            {
                foreach (var g in objects.ToArray()) if (!g.destroyed && g.transform.parentTransform == null) DestroyNow(g);
                objects.Clear(); behaviours.Clear(); colliders.Clear(); bodies.Clear();
                routines.Clear(); timed.Clear(); toDestroy.Clear(); views.Clear(); contacts.Clear();
                scene = n;
                loading = true;
                try { Host.Scenes[n](); }
                finally { loading = false; }
                foreach (var g in objects.ToArray()) if (g.transform.parentTransform == null) Awaken(g);
                PhotonNetwork.SceneLoaded(this);
            }
            finally { current = previous; }
        }

        // ---- Instantiate: a deep copy of the hierarchy ---------------------------------------

        internal static T Instantiate<T>(T original, Transform parent, Vector3? position, Quaternion? rotation, Action<GameObject> beforeAwake = null) where T : Object
        {
            var world = current;
            GameObject source = original is Component oc ? oc.gameObject : (GameObject)(Object)original;
            var map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
            var copy = CloneObject(source, map);
            foreach (var pair in map.ToArray())
                if (pair.Key is Component from) CopyFields(from, pair.Value, map);
            copy.name = source.name + "(Clone)";
            if (parent != null) { copy.transform.parentTransform = parent; parent.children.Add(copy.transform); }
            if (position.HasValue) copy.transform.position = position.Value;
            if (rotation.HasValue) copy.transform.rotation = rotation.Value;
            beforeAwake?.Invoke(copy);
            world.Awaken(copy);
            return original is Component ? (T)map[original] : (T)(Object)copy;
        }

        static GameObject CloneObject(GameObject source, Dictionary<Object, Object> map)
        {
            var g = new GameObject(source.name, source.transform is RectTransform ? new[] { typeof(RectTransform) } : Type.EmptyTypes)
            { tag = source.tag, layer = source.layer };
            g.activeSelfValue = source.activeSelfValue;
            map[source] = g;
            map[source.transform] = g.transform;
            foreach (var c in source.components.Skip(1))
            {
                if (c.destroyed) continue;
                var copy = (Component)Activator.CreateInstance(c.GetType());
                g.world.Attach(g, copy, false);
                map[c] = copy;
            }
            foreach (var child in source.transform.children)
            {
                if (child.destroyed) continue;
                var childCopy = CloneObject(child.gameObject, map);
                childCopy.transform.parentTransform = g.transform;
                g.transform.children.Add(childCopy.transform);
            }
            return g;
        }

        static bool IsStub(Type t) => t.Assembly == typeof(World).Assembly;

        /// <summary>Unity's rule: public or [SerializeField] fields of serializable types.</summary>
        static bool Serialized(FieldInfo f)
        {
            if (f.IsStatic || f.IsInitOnly || f.IsLiteral || f.IsDefined(typeof(NonSerializedAttribute))) return false;
            if (IsStub(f.DeclaringType)) return true;
            return (f.IsPublic || f.IsDefined(typeof(SerializeField))) && SerializableType(f.FieldType);
        }

        static bool SerializableType(Type t)
        {
            if (t.IsPrimitive || t.IsEnum || t == typeof(string) || typeof(Object).IsAssignableFrom(t)) return true;
            if (t.IsArray) return SerializableType(t.GetElementType());
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) return SerializableType(t.GetGenericArguments()[0]);
            if (IsStub(t)) return t.IsValueType;
            return (t.Attributes & TypeAttributes.Serializable) != 0 && !t.IsAbstract && !t.IsInterface && (t.Namespace == null || !t.Namespace.StartsWith("System"));
        }

        static readonly Dictionary<Type, FieldInfo[]> fieldCache = new Dictionary<Type, FieldInfo[]>();

        static FieldInfo[] Fields(Type type)
        {
            if (fieldCache.TryGetValue(type, out var fields)) return fields;
            var list = new List<FieldInfo>();
            for (var t = type; t != null && t != typeof(object); t = t.BaseType)
                list.AddRange(t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly).Where(Serialized));
            return fieldCache[type] = list.ToArray();
        }

        static void CopyFields(object from, object to, Dictionary<Object, Object> map)
        {
            foreach (var f in Fields(from.GetType())) f.SetValue(to, CloneValue(f.GetValue(from), map));
        }

        static object CloneValue(object v, Dictionary<Object, Object> map)
        {
            switch (v)
            {
                case null: return null;
                case Object o: return map.TryGetValue(o, out var mapped) ? mapped : o;
                case string _: return v;
                case Delegate _: return null;
                case Array a:
                    var arr = Array.CreateInstance(a.GetType().GetElementType(), a.Length);
                    for (int i = 0; i < a.Length; i++) arr.SetValue(CloneValue(a.GetValue(i), map), i);
                    return arr;
                case IList list:
                    var newList = (IList)Activator.CreateInstance(v.GetType());
                    foreach (var item in list) newList.Add(CloneValue(item, map));
                    return newList;
            }
            var type = v.GetType();
            if (type.IsPrimitive || type.IsEnum || (type.IsValueType && IsStub(type))) return v;
            var copy = type.IsValueType ? v : Activator.CreateInstance(type, true);
            CopyFields(v, copy, map);
            return copy;
        }

        /// <summary>Serialized fields start as Unity stores them: arrays and lists empty, strings "".</summary>
        internal static void InitSerialized(object target)
        {
            if (IsStub(target.GetType())) return;
            foreach (var f in Fields(target.GetType()))
            {
                if (IsStub(f.DeclaringType)) continue;
                var t = f.FieldType;
                object v = f.GetValue(target);
                if (v == null)
                {
                    if (t == typeof(string)) v = "";
                    else if (t.IsArray) v = Array.CreateInstance(t.GetElementType(), 0);
                    else if (typeof(Object).IsAssignableFrom(t)) continue;
                    else v = Activator.CreateInstance(t, true);
                }
                if (!t.IsArray && !t.IsPrimitive && !t.IsEnum && t != typeof(string) && !typeof(IList).IsAssignableFrom(t) && !typeof(Object).IsAssignableFrom(t))
                    InitSerialized(v);
                f.SetValue(target, v);
            }
        }
    }
}
