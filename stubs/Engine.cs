// Stand-in for the Unity engine (UnityEngine): no renderer, no physics and no sound device. It keeps
// the scene's objects and runs what the engine would: Awake, Start, Update, LateUpdate, Invoke,
// coroutines, Destroy, SendMessage, Instantiate and scene loads. The host (example, tests) builds the
// scenes through Host.Scenes, puts prefabs under Resources.Add and runs frames with Host.Frame.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using N = System.Numerics;

namespace UnityEngine
{
    public class Object
    {
        string objectName;
        internal bool destroyed;
        public virtual string name { get { return objectName; } set { objectName = value; } }
        public static bool operator ==(Object a, Object b)
        {
            bool an = a is null || a.destroyed, bn = b is null || b.destroyed;
            return an || bn ? an && bn : ReferenceEquals(a, b);
        }
        public static bool operator !=(Object a, Object b) { return !(a == b); }
        public static implicit operator bool(Object o) { return o != null; }
        public static T Instantiate<T>(T original) where T : Object { return Host.Clone(original, null); }
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
        {
            return Host.Clone(original, t => { t.position = position; t.rotation = rotation; });
        }
        public static void Destroy(Object o, float t = 0)
        {
            if (t > 0) Host.Schedule(t, false, () => Host.doomed.Add(o), null);
            else Host.doomed.Add(o);
        }
        public static void DontDestroyOnLoad(Object o) { ((o as Component)?.gameObject ?? (GameObject)o).kept = true; }
        public static T[] FindObjectsOfType<T>(bool includeInactive = false)
        {
            // Only components are searched, so asking for GameObject finds nothing here, while
            // Unity's FindObjectsOfType<GameObject> returns the scene's game objects.
            return Host.objects.Where(g => includeInactive || g.activeInHierarchy).SelectMany(g => g.components).OfType<T>().ToArray();
        }
        public static T FindObjectOfType<T>() { return FindObjectsOfType<T>().FirstOrDefault(); }
        /// <summary>
        /// Like the generic search, only components are matched, so a GameObject type finds nothing
        /// here.
        /// </summary>
        public static Object FindObjectOfType(Type type) { return FindObjectsOfType<Component>().FirstOrDefault(type.IsInstanceOfType); }
    }

    public sealed class GameObject : Object
    {
        internal List<Component> components = new List<Component>();
        internal bool active = true, kept;
        public string tag = "Untagged";
        public Transform transform { get; }
        public GameObject(string name = "GameObject")
        {
            this.name = name;
            // Every object gets a RectTransform here, so GetComponent<RectTransform> is never
            // null, unlike Unity, where only UI objects carry one.
            transform = new RectTransform { gameObject = this };
            components.Add(transform);
            Host.objects.Add(this);
        }
        public GameObject gameObject { get { return this; } }
        public bool activeSelf { get { return active; } }
        public bool activeInHierarchy { get { return active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }
        /// <summary>
        /// Activation changes here only send Awake to components not yet awoken; OnEnable and
        /// OnDisable, which Unity sends, are never called by this stub.
        /// </summary>
        public void SetActive(bool value) { active = value; if (value && !Host.building) Host.Wake(this); }
        public T AddComponent<T>() where T : Component, new() { return (T)Attach(new T()); }
        internal Component Attach(Component c)
        {
            c.gameObject = this;
            components.Add(c);
            if (!Host.building && activeInHierarchy && Host.objects.Contains(this)) Host.Wake(this);
            return c;
        }
        public T GetComponent<T>() { return components.OfType<T>().FirstOrDefault(); }
        public T[] GetComponents<T>() { return components.OfType<T>().ToArray(); }
        public T GetComponentInChildren<T>(bool includeInactive = false) { return GetComponentsInChildren<T>(includeInactive).FirstOrDefault(); }
        public T[] GetComponentsInChildren<T>(bool includeInactive = false)
        {
            if (!includeInactive && !activeInHierarchy) return new T[0];
            return GetComponents<T>().Concat(transform.children.SelectMany(c => c.gameObject.GetComponentsInChildren<T>(includeInactive))).ToArray();
        }
        public T GetComponentInParent<T>()
        {
            for (var t = transform; t != null; t = t.parent) { var c = t.gameObject.GetComponent<T>(); if (c != null) return c; }
            return default(T);
        }
        /// <summary>
        /// Components of inactive objects receive the message here too, unlike Unity, which sends
        /// no messages to inactive objects.
        /// </summary>
        public void SendMessage(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver)
        {
            bool found = false;
            foreach (var c in components.ToArray()) found |= Host.Call(c, methodName, value);
            if (!found && options == SendMessageOptions.RequireReceiver) Debug.LogError("SendMessage " + methodName + " has no receiver!");
        }
    }

    public class Component : Object
    {
        internal bool awoken, started;
        public GameObject gameObject { get; internal set; }
        public Transform transform { get { return gameObject.transform; } }
        public override string name { get { return gameObject.name; } set { gameObject.name = value; } }
        public string tag { get { return gameObject.tag; } set { gameObject.tag = value; } }
        public T GetComponent<T>() { return gameObject.GetComponent<T>(); }
        public T[] GetComponents<T>() { return gameObject.GetComponents<T>(); }
        public T GetComponentInChildren<T>(bool includeInactive = false) { return gameObject.GetComponentInChildren<T>(includeInactive); }
        public T[] GetComponentsInChildren<T>(bool includeInactive = false) { return gameObject.GetComponentsInChildren<T>(includeInactive); }
        public T GetComponentInParent<T>() { return gameObject.GetComponentInParent<T>(); }
        public void SendMessage(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver) { gameObject.SendMessage(methodName, value, options); }
    }

    /// <summary>
    /// enabled is a plain field here, so setting it sends no OnEnable or OnDisable, unlike Unity's
    /// property.
    /// </summary>
    public class Behaviour : Component { public bool enabled = true; }

    public class MonoBehaviour : Behaviour
    {
        public void Invoke(string methodName, float time) { Host.Schedule(time, false, () => Host.Call(this, methodName, null), this); }
        /// <summary>
        /// Returns nothing here, and every yield resumes on the next Frame whatever value it
        /// yields, so a yielded wait or nested IEnumerator does not delay or run as it does in
        /// Unity; the routine is dropped only when it finishes or its owner is destroyed, not when
        /// its object is deactivated as in Unity.
        /// </summary>
        public void StartCoroutine(IEnumerator routine) { if (routine.MoveNext()) Host.routines.Add((this, routine)); }
    }

    public class Transform : Component
    {
        Transform parentTransform;
        internal List<Transform> children = new List<Transform>();
        public Vector3 localPosition;
        public Quaternion localRotation = Quaternion.identity;
        public Vector3 localScale = Vector3.one;
        public Transform parent { get { return parentTransform; } set { SetParent(value); } }
        public void SetParent(Transform p, bool worldPositionStays = true)
        {
            Vector3 pos = position; Quaternion rot = rotation;
            parentTransform?.children.Remove(this);
            parentTransform = p;
            p?.children.Add(this);
            if (worldPositionStays) { position = pos; rotation = rot; }
        }
        public Vector3 position
        {
            // Positions here combine only the parents' positions and rotations and ignore parent
            // scale, unlike Unity; for example, a child at local (1, 0, 0) under a parent at the
            // origin scaled by 2 sits at world (1, 0, 0) here but at (2, 0, 0) in Unity.
            get { return parent == null ? localPosition : parent.position + parent.rotation * localPosition; }
            set { localPosition = parent == null ? value : Quaternion.Inverse(parent.rotation) * (value - parent.position); }
        }
        public Quaternion rotation
        {
            get { return parent == null ? localRotation : parent.rotation * localRotation; }
            set { localRotation = parent == null ? value : Quaternion.Inverse(parent.rotation) * value; }
        }
        public Vector3 eulerAngles { get { return rotation.eulerAngles; } set { rotation = Quaternion.Euler(value); } }
        public Vector3 forward { get { return rotation * Vector3.forward; } }
        public Vector3 right { get { return rotation * Vector3.right; } }
        public void LookAt(Vector3 worldPosition) { rotation = Quaternion.LookRotation(worldPosition - position); }
        public void Rotate(Vector3 eulers) { localRotation = localRotation * Quaternion.Euler(eulers); }
    }

    public class RectTransform : Transform { public Vector3 anchoredPosition; }

    public struct Vector3
    {
        public float x, y, z;
        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
        public static Vector3 zero { get { return new Vector3(0, 0, 0); } }
        public static Vector3 one { get { return new Vector3(1, 1, 1); } }
        public static Vector3 up { get { return new Vector3(0, 1, 0); } }
        public static Vector3 forward { get { return new Vector3(0, 0, 1); } }
        public static Vector3 right { get { return new Vector3(1, 0, 0); } }
        internal N.Vector3 Vec { get { return new N.Vector3(x, y, z); } }
        internal static Vector3 From(N.Vector3 v) { return new Vector3(v.X, v.Y, v.Z); }
        public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
        public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
        public static Vector3 operator *(Vector3 a, float d) { return new Vector3(a.x * d, a.y * d, a.z * d); }
        public static Vector3 operator *(float d, Vector3 a) { return a * d; }
        public static bool operator ==(Vector3 a, Vector3 b) { return (a - b).magnitude < 1e-5f; }
        public static bool operator !=(Vector3 a, Vector3 b) { return !(a == b); }
        public float magnitude { get { return Vec.Length(); } }
        public Vector3 normalized { get { return magnitude > 1e-5f ? this * (1 / magnitude) : zero; } }
        public static float Distance(Vector3 a, Vector3 b) { return (a - b).magnitude; }
        public static float Angle(Vector3 from, Vector3 to)
        {
            float d = N.Vector3.Dot(from.normalized.Vec, to.normalized.Vec);
            return (float)(Math.Acos(Math.Clamp(d, -1, 1)) * 180 / Math.PI);
        }
        public override string ToString() { return "(" + x.ToString("F2") + ", " + y.ToString("F2") + ", " + z.ToString("F2") + ")"; }
    }

    public struct Quaternion
    {
        internal N.Quaternion q;
        public static Quaternion identity { get { return new Quaternion { q = N.Quaternion.Identity }; } }
        public static Quaternion operator *(Quaternion a, Quaternion b) { return new Quaternion { q = a.q * b.q }; }
        public static Vector3 operator *(Quaternion r, Vector3 v) { return Vector3.From(N.Vector3.Transform(v.Vec, r.q)); }
        public static Quaternion Inverse(Quaternion r) { return new Quaternion { q = N.Quaternion.Inverse(r.q) }; }
        const float Rad = (float)(Math.PI / 180);
        public static Quaternion Euler(Vector3 e) { return new Quaternion { q = N.Quaternion.CreateFromYawPitchRoll(e.y * Rad, e.x * Rad, e.z * Rad) }; }
        public static Quaternion LookRotation(Vector3 forward)
        {
            N.Vector3 z = N.Vector3.Normalize(forward.Vec), x = N.Vector3.Normalize(N.Vector3.Cross(N.Vector3.UnitY, z)), y = N.Vector3.Cross(z, x);
            return new Quaternion { q = N.Quaternion.CreateFromRotationMatrix(new N.Matrix4x4(x.X, x.Y, x.Z, 0, y.X, y.Y, y.Z, 0, z.X, z.Y, z.Z, 0, 0, 0, 0, 1)) };
        }
        public Vector3 eulerAngles
        {
            get
            {
                float x = q.X, y = q.Y, z = q.Z, w = q.W;
                var e = new Vector3((float)Math.Asin(Math.Clamp(2 * (w * x - y * z), -1, 1)),
                    (float)Math.Atan2(2 * (w * y + x * z), 1 - 2 * (x * x + y * y)),
                    (float)Math.Atan2(2 * (w * z + x * y), 1 - 2 * (x * x + z * z))) * (1 / Rad);
                return new Vector3((e.x + 360) % 360, (e.y + 360) % 360, (e.z + 360) % 360);
            }
        }
    }

    public struct Color
    {
        public float r, g, b, a;
        public Color(float r, float g, float b, float a = 1) { this.r = r; this.g = g; this.b = b; this.a = a; }
        public static Color white { get { return new Color(1, 1, 1); } }
    }

    public static class Mathf
    {
        public static int CeilToInt(float f) { return (int)Math.Ceiling(f); }
        public static float Abs(float f) { return Math.Abs(f); }
        public static float Max(float a, float b) { return Math.Max(a, b); }
    }

    public static class Random
    {
        internal static System.Random random = new System.Random();
        public static int Range(int min, int max) { return random.Next(min, max); }
    }

    public static class Time
    {
        public static float timeScale = 1;
        public static float deltaTime { get; internal set; }
        public static float unscaledDeltaTime { get; internal set; }
        public static float time { get; internal set; }
        public static float unscaledTime { get; internal set; }
    }

    public static class Debug
    {
        /// <summary>
        /// Log drops the message here, while Unity writes it to the console; only LogError reaches
        /// the standard error stream.
        /// </summary>
        public static void Log(object message) { }
        public static void LogError(object message) { Console.Error.WriteLine(message); }
    }

    public static class PlayerPrefs
    {
        /// <summary>
        /// Values live only in memory for the run and are wiped by Host.Reset, unlike Unity, which
        /// keeps them on disk between sessions.
        /// </summary>
        internal static Dictionary<string, object> values = new Dictionary<string, object>();
        static T Get<T>(string key, T d) { return values.TryGetValue(key, out var v) ? (T)v : d; }
        public static int GetInt(string key, int defaultValue = 0) { return Get(key, defaultValue); }
        public static void SetInt(string key, int value) { values[key] = value; }
        public static float GetFloat(string key, float defaultValue = 0) { return Get(key, defaultValue); }
        public static void SetFloat(string key, float value) { values[key] = value; }
        public static string GetString(string key, string defaultValue = "") { return Get(key, defaultValue); }
        public static void SetString(string key, string value) { values[key] = value; }
    }

    public static class Resources
    {
        internal static Dictionary<string, Object> prefabs = new Dictionary<string, Object>();
        public static Object Load(string path) { return prefabs.TryGetValue(path, out var o) ? o : null; }
        /// <summary>Host: keeps a built object out of the scene as the prefab under path.</summary>
        public static void Add(string path, GameObject prefab)
        {
            foreach (var t in prefab.GetComponentsInChildren<Transform>(true)) Host.objects.Remove(t.gameObject);
            prefabs[path] = prefab;
        }
    }

    public static class Application
    {
        public static bool isPlaying = true, hasQuit;
        public static string loadedLevelName { get; internal set; } = "";
        public static void Quit() { hasQuit = true; }
        public static void LoadLevel(string name) { Host.pendingScene = name; }
    }

    public class Rigidbody : Component { public Vector3 velocity, centerOfMass; }
    public class Collider : Component { }
    public class AudioClip : Object { }
    public class Sprite : Object { }
    public class Animator : Behaviour { }
    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool loop, playOnAwake, isPlaying;
        /// <summary>
        /// Play only sets isPlaying, which then stays true, since nothing here plays sound; in
        /// Unity it turns false when a non-looping clip ends.
        /// </summary>
        public void Play() { isPlaying = true; }
    }

    public static class Gizmos
    {
        public static List<(Vector3, Vector3)> lines = new List<(Vector3, Vector3)>();
        public static List<(Vector3, float)> spheres = new List<(Vector3, float)>();
        public static void DrawLine(Vector3 from, Vector3 to) { lines.Add((from, to)); }
        public static void DrawSphere(Vector3 center, float radius) { spheres.Add((center, radius)); }
    }

    public class ContextMenu : Attribute { public ContextMenu(string itemName) { } }
    public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }

    /// <summary>What the engine's player loop does, driven by the host one frame at a time.</summary>
    public static class Host
    {
        internal static List<GameObject> objects = new List<GameObject>();
        internal static List<Object> doomed = new List<Object>();
        internal static List<(MonoBehaviour, IEnumerator)> routines = new List<(MonoBehaviour, IEnumerator)>();
        static List<(float at, bool unscaled, Action call, Object owner)> timers = new List<(float, bool, Action, Object)>();
        static Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
        internal static string pendingScene;
        internal static bool building;
        /// <summary>The host's scene builders, by scene name; a scene without one loads empty.</summary>
        public static Dictionary<string, Action> Scenes = new Dictionary<string, Action>();

        public static void Reset()
        {
            foreach (var g in objects.ToArray()) Kill(g);
            timers.Clear(); routines.Clear(); doomed.Clear(); PlayerPrefs.values.Clear(); Resources.prefabs.Clear();
            Gizmos.lines.Clear(); Gizmos.spheres.Clear();
            Time.timeScale = 1; Application.hasQuit = false; Application.isPlaying = true; pendingScene = null;
        }

        /// <summary>Runs one frame of dt seconds, then loads a scene that was asked for.</summary>
        public static void Frame(float dt = 1 / 30f)
        {
            Time.unscaledDeltaTime = dt; Time.deltaTime = dt * Time.timeScale;
            Time.unscaledTime += dt; Time.time += Time.deltaTime;
            var live = objects.Where(g => g.activeInHierarchy).SelectMany(g => g.components).OfType<MonoBehaviour>().Where(b => b.enabled).ToList();
            foreach (var b in live) if (!b.started && !b.destroyed) { b.started = true; Call(b, "Start", null); }
            foreach (var b in live) if (!b.destroyed) Call(b, "Update", null);
            foreach (var t in timers.ToArray())
            {
                if (t.owner is { destroyed: true }) timers.Remove(t);
                else if ((t.unscaled ? Time.unscaledTime : Time.time) >= t.at) { timers.Remove(t); t.call(); }
            }
            foreach (var r in routines.ToArray()) if (r.Item1.destroyed || !r.Item2.MoveNext()) routines.Remove(r);
            foreach (var b in live) if (!b.destroyed) Call(b, "LateUpdate", null);
            while (doomed.Count > 0) { var o = doomed[0]; doomed.RemoveAt(0); Kill(o); }
            if (pendingScene != null)
            {
                string scene = pendingScene; pendingScene = null;
                foreach (var g in objects.ToArray()) if (!g.kept && g.transform.parent == null) Kill(g);
                Application.loadedLevelName = scene;
                building = true;
                if (Scenes.TryGetValue(scene, out var build)) build();
                building = false;
                foreach (var g in objects.ToArray()) Wake(g);
            }
        }

        internal static void Schedule(float delay, bool unscaled, Action call, Object owner)
        {
            timers.Add(((unscaled ? Time.unscaledTime : Time.time) + delay, unscaled, call, owner));
        }

        internal static void Wake(GameObject g)
        {
            foreach (var c in g.GetComponentsInChildren<Component>())
                if (!c.awoken && objects.Contains(c.gameObject)) { c.awoken = true; Call(c, "Awake", null); }
        }

        static void Kill(Object o)
        {
            if (o is null || o.destroyed) return;
            if (o is GameObject g)
            {
                foreach (var child in g.transform.children.ToArray()) Kill(child.gameObject);
                foreach (var c in g.components.ToArray()) Kill(c);
                g.transform.parent?.children.Remove(g.transform);
                objects.Remove(g);
            }
            else if (o is Component c)
            {
                if (c.awoken) Call(c, "OnDestroy", null);
                c.gameObject.components.Remove(c);
            }
            o.destroyed = true;
        }

        /// <summary>Calls the component's method of that name, private ones too, as the engine's messages do.</summary>
        internal static bool Call(Component c, string name, object value)
        {
            var key = (c.GetType(), name);
            if (!methods.TryGetValue(key, out var m))
            {
                for (var t = c.GetType(); m == null && t != typeof(Component); t = t.BaseType)
                    m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                        .FirstOrDefault(x => x.Name == name && x.GetParameters().Length <= 1);
                methods[key] = m;
            }
            if (m == null) return false;
            m.Invoke(c, BindingFlags.DoNotWrapExceptions, null, m.GetParameters().Length == 0 ? null : new[] { value }, null);
            return true;
        }

        internal static T Clone<T>(T original, Action<Transform> place) where T : Object
        {
            var source = original as GameObject ?? (original as Component).gameObject;
            var map = new Dictionary<Object, Object>();
            bool wasBuilding = building;
            building = true;
            var root = Copy(source, null, map);
            building = wasBuilding;
            root.name = source.name + "(Clone)";
            // Only public instance fields of components are copied here; private fields marked
            // SerializeField keep their constructor defaults in the clone, while Unity's
            // Instantiate copies them.
            foreach (var pair in map)
                if (pair.Key is Component c && !(c is Transform))
                    foreach (var f in c.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public))
                        f.SetValue(pair.Value, CloneValue(f.GetValue(c), map));
            place?.Invoke(root.transform);
            if (!building) Wake(root);
            return (T)map[original];
        }

        static GameObject Copy(GameObject s, Transform parent, Dictionary<Object, Object> map)
        {
            var g = new GameObject(s.name) { tag = s.tag, active = s.active };
            g.transform.SetParent(parent, false);
            g.transform.localPosition = s.transform.localPosition;
            g.transform.localRotation = s.transform.localRotation;
            g.transform.localScale = s.transform.localScale;
            ((RectTransform)g.transform).anchoredPosition = ((RectTransform)s.transform).anchoredPosition;
            map[s] = g; map[s.transform] = g.transform;
            foreach (var c in s.components.Skip(1)) map[c] = g.Attach((Component)Activator.CreateInstance(c.GetType()));
            foreach (var child in s.transform.children) Copy(child.gameObject, g.transform, map);
            return g;
        }

        /// <summary>Copies a serialized value; references into the cloned hierarchy point at the clones.</summary>
        static object CloneValue(object v, Dictionary<Object, Object> map)
        {
            if (v is Object o) return map.TryGetValue(o, out var c) ? c : o;
            if (v is Array a)
            {
                var n = Array.CreateInstance(a.GetType().GetElementType(), a.Length);
                for (int i = 0; i < a.Length; i++) n.SetValue(CloneValue(a.GetValue(i), map), i);
                return n;
            }
            if (v is IList l && v.GetType().IsGenericType)
            {
                var n = (IList)Activator.CreateInstance(v.GetType());
                foreach (var e in l) n.Add(CloneValue(e, map));
                return n;
            }
            // Instances of classes not marked Serializable are shared by reference between
            // original and clone here, whereas Unity does not serialize such fields, so its clone
            // does not share them.
            if (v == null || v is string || v is Delegate || v.GetType().IsValueType || (v.GetType().Attributes & TypeAttributes.Serializable) == 0) return v;
            var copy = Activator.CreateInstance(v.GetType());
            foreach (var f in v.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public)) f.SetValue(copy, CloneValue(f.GetValue(v), map));
            return copy;
        }
    }
}
