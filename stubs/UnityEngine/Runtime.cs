// Stand-in for the Unity engine (UnityEngine): the player loop that the start program drives
// (Awake, OnEnable, Start, FixedUpdate, physics messages, Update, LateUpdate, delayed destroys),
// prefab copies, and the engine's static services.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Reflection;

namespace UnityEngine
{
    /// <summary>The running scene: what Unity's player keeps and calls.</summary>
    public static class Scene
    {
        static readonly List<GameObject> objects = new List<GameObject>();
        static readonly List<KeyValuePair<Object, float>> destroys = new List<KeyValuePair<Object, float>>();
        static HashSet<long> contacts = new HashSet<long>();
        static readonly Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();
        static int loading;

        /// <summary>Empties the scene and starts the clock again.</summary>
        public static void Reset()
        {
            objects.Clear();
            destroys.Clear();
            contacts.Clear();
            Time.time = 0;
            Time.frameCount = 0;
            Input.SetTouches();
            PlayerPrefs.Reload();
        }

        /// <summary>Builds the scene's objects; Awake and OnEnable run once all are built, as when Unity loads a scene.</summary>
        public static void Load(Action build)
        {
            loading++;
            try { build(); } finally { loading--; }
            foreach (GameObject g in objects.ToArray()) if (g.transform.parent == null) Refresh(g);
        }

        /// <summary>Takes an object and its children out of the running scene: a prefab that Instantiate copies.</summary>
        public static void MakePrefab(GameObject go)
        {
            foreach (GameObject g in go.Hierarchy()) { g.inScene = false; objects.Remove(g); }
        }

        internal static void Register(GameObject go) { objects.Add(go); }

        internal static void Refresh(GameObject go)
        {
            if (loading > 0 || go == null || !go.inScene) return;
            foreach (GameObject g in go.Hierarchy())
                foreach (Component c in g.components.ToArray())
                {
                    MonoBehaviour b = c as MonoBehaviour;
                    if (b == null) continue;
                    bool active = g.activeInHierarchy && !b.destroyed;
                    if (active && !b.awoken) { b.awoken = true; Call(b, "Awake"); }
                    bool on = active && b.enabled;
                    if (on != b.onEnabled) { b.onEnabled = on; Call(b, on ? "OnEnable" : "OnDisable"); }
                }
        }

        internal static Object Clone(Object original)
        {
            GameObject src = original is GameObject ? (GameObject)original : ((Component)original).gameObject;
            Dictionary<Object, Object> map = new Dictionary<Object, Object>(ReferenceComparer.Instance);
            List<Component> sources = new List<Component>();
            loading++;
            GameObject copy;
            try
            {
                copy = CopyTree(src, null, map, sources);
                copy.name = src.name + "(Clone)";
                foreach (Component c in sources) Serializer.Copy(c, (Component)map[c], map);
            }
            finally { loading--; }
            Refresh(copy);
            return map[original];
        }

        static GameObject CopyTree(GameObject src, Transform parent, Dictionary<Object, Object> map, List<Component> sources)
        {
            GameObject g = new GameObject(src.name) { tag = src.tag, isStatic = src.isStatic };
            g.activeSelf_ = src.activeSelf_;
            g.transform.SetParentRaw(parent);
            map[src] = g;
            foreach (Component c in src.components)
            {
                map[c] = c is Transform ? g.transform : g.AddComponent(c.GetType());
                sources.Add(c);
            }
            foreach (Transform child in src.transform.children) CopyTree(child.gameObject, g.transform, map, sources);
            return g;
        }

        internal static void DestroyLater(Object obj, float time) { destroys.Add(new KeyValuePair<Object, float>(obj, time)); }

        /// <summary>Destroys what is due: Unity does this at the end of the frame.</summary>
        public static void Flush()
        {
            foreach (KeyValuePair<Object, float> d in destroys.ToArray())
            {
                if (d.Value > Time.time + 1e-4f) continue;
                destroys.Remove(d);
                if (d.Key.destroyed) continue;
                GameObject go = d.Key as GameObject;
                if (go == null)
                {
                    // A destroyed component is only marked and removed here, with no OnDisable or
                    // OnDestroy call; Unity calls OnDisable on an enabled behaviour and OnDestroy
                    // as it goes.
                    Component c = (Component)d.Key;
                    c.destroyed = true;
                    c.gameObject.components.Remove(c);
                    continue;
                }
                List<GameObject> all = new List<GameObject>(go.Hierarchy());
                foreach (GameObject g in all)
                    foreach (Component c in g.components)
                    {
                        MonoBehaviour b = c as MonoBehaviour;
                        // Destroying a game object here calls OnDisable on its enabled behaviours
                        // but never OnDestroy, which Unity also calls on each destroyed behaviour.
                        if (b != null && b.onEnabled) { b.onEnabled = false; Call(b, "OnDisable"); }
                    }
                foreach (GameObject g in all)
                {
                    g.destroyed = true;
                    foreach (Component c in g.components) c.destroyed = true;
                    objects.Remove(g);
                }
                if (go.transform.parent != null) go.transform.parent.children.Remove(go.transform);
            }
        }

        internal static T[] FindActive<T>() where T : Object
        {
            List<T> found = new List<T>();
            foreach (GameObject g in objects)
                if (g.activeInHierarchy)
                    foreach (Component c in g.components) if (c is T) found.Add((T)(Object)c);
            return found.ToArray();
        }

        /// <summary>Calls the most-derived method of that name, private ones too; an exception is logged and the frame goes on.</summary>
        internal static bool Call(MonoBehaviour b, string method, object arg = null)
        {
            Type type = b.GetType();
            string key = type.FullName + "." + method;
            MethodInfo m;
            if (!methods.TryGetValue(key, out m))
            {
                for (Type t = type; m == null && t != typeof(MonoBehaviour); t = t.BaseType)
                    foreach (MethodInfo mi in t.GetMethods(BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
                        if (mi.Name == method && mi.GetParameters().Length <= 1) { m = mi; break; }
                methods[key] = m;
            }
            if (m == null) return false;
            try { m.Invoke(b, m.GetParameters().Length == 0 ? null : new[] { arg }); }
            catch (TargetInvocationException e) { Debug.LogException(e.InnerException); }
            return true;
        }

        static List<MonoBehaviour> Live()
        {
            List<MonoBehaviour> live = new List<MonoBehaviour>();
            foreach (GameObject g in objects)
                if (g.activeInHierarchy)
                    foreach (Component c in g.components)
                        if (c is MonoBehaviour && ((MonoBehaviour)c).enabled) live.Add((MonoBehaviour)c);
            return live;
        }

        static void Broadcast(string method)
        {
            foreach (MonoBehaviour b in Live())
                if (b.started && !b.destroyed && b.enabled && b.gameObject.activeInHierarchy) Call(b, method);
        }

        static void RunStarts()
        {
            foreach (MonoBehaviour b in Live())
                if (!b.started && !b.destroyed && b.enabled && b.gameObject.activeInHierarchy) { b.started = true; Call(b, "Start"); }
        }

        /// <summary>One frame of one fixed step.</summary>
        public static void Step()
        {
            Time.deltaTime = Time.fixedDeltaTime;
            RunStarts();
            Broadcast("FixedUpdate");
            Simulate(Time.fixedDeltaTime);
            RunStarts();
            Broadcast("Update");
            Broadcast("LateUpdate");
            Input.SetTouches();
            Time.time += Time.deltaTime;
            Time.frameCount++;
            Flush();
        }

        internal static List<Collider> Colliders()
        {
            List<Collider> found = new List<Collider>();
            foreach (Collider c in FindActive<Collider>()) if (c.enabled) found.Add(c);
            return found;
        }

        /// <summary>
        /// Physics here only adds gravity and moves each body by its velocity, takes every collider
        /// as a sphere of worldRadius around its transform, never pushes bodies apart, and sends
        /// only the Enter messages; Unity's physics resolves contacts on the real shapes and also
        /// sends Stay and Exit messages.
        /// </summary>
        static void Simulate(float dt)
        {
            foreach (Rigidbody r in FindActive<Rigidbody>())
                if (!r.isKinematic)
                {
                    if (r.useGravity) r.velocity += Vector3.down * 9.81f * dt;
                    r.transform.position += r.velocity * dt;
                }
            List<Collider> all = Colliders();
            HashSet<long> now = new HashSet<long>();
            for (int i = 0; i < all.Count; i++)
                for (int j = i + 1; j < all.Count; j++)
                {
                    Collider a = all[i], b = all[j];
                    Rigidbody ra = a.attachedRigidbody, rb = b.attachedRigidbody;
                    if ((ra == null && rb == null) || (ra != null && ra == rb)) continue;
                    if ((a.transform.position - b.transform.position).magnitude > a.worldRadius + b.worldRadius) continue;
                    long key = (long)a.id << 32 | (uint)b.id;
                    now.Add(key);
                    if (contacts.Contains(key) || a.destroyed || b.destroyed) continue;
                    if (a.isTrigger || b.isTrigger)
                    {
                        Send(a, "OnTriggerEnter", b);
                        Send(b, "OnTriggerEnter", a);
                    }
                    // Collision messages need a non-kinematic body on one side, as in Unity.
                    else if ((ra != null && !ra.isKinematic) || (rb != null && !rb.isKinematic))
                    {
                        Send(a, "OnCollisionEnter", Hit(a, b));
                        Send(b, "OnCollisionEnter", Hit(b, a));
                    }
                }
            contacts = now;
        }

        static Collision Hit(Collider self, Collider other)
        {
            ContactPoint p = new ContactPoint { point = (self.transform.position + other.transform.position) / 2, thisCollider = self, otherCollider = other };
            return new Collision { collider = other, contacts = new[] { p } };
        }

        static void Send(Collider c, string method, object arg)
        {
            Rigidbody r = c.attachedRigidbody;
            List<GameObject> targets = new List<GameObject> { c.gameObject };
            if (r != null && r.gameObject != c.gameObject) targets.Add(r.gameObject);
            foreach (GameObject g in targets)
                foreach (Component x in g.components.ToArray())
                    if (x is MonoBehaviour && ((MonoBehaviour)x).enabled && g.activeInHierarchy && !x.destroyed) Call((MonoBehaviour)x, method, arg);
        }
    }

    sealed class ReferenceComparer : IEqualityComparer<Object>
    {
        public static readonly ReferenceComparer Instance = new ReferenceComparer();
        public bool Equals(Object a, Object b) { return ReferenceEquals(a, b); }
        public int GetHashCode(Object o) { return o.id; }
    }

    /// <summary>What Unity's serializer keeps of a component: public fields and [SerializeField] ones.</summary>
    static class Serializer
    {
        static IEnumerable<FieldInfo> Fields(Type type)
        {
            for (Type t = type; t != typeof(Object); t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
                {
                    Type ft = f.FieldType;
                    if (f.IsInitOnly || f.IsNotSerialized || typeof(Delegate).IsAssignableFrom(ft)) continue;
                    if (!f.IsPublic && f.GetCustomAttribute<SerializeField>() == null) continue;
                    // A field of any other class type is left out here even when the class is
                    // marked [Serializable], which Unity would copy, and every struct is copied,
                    // where Unity copies only the struct types it can serialize.
                    if (ft.IsValueType || ft == typeof(string) || typeof(Object).IsAssignableFrom(ft) || ft.IsArray || IsList(ft)) yield return f;
                }
        }

        static bool IsList(Type t) { return t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>); }

        /// <summary>A null array becomes empty, a null list a new list and a null string "".</summary>
        internal static void Defaults(Component c)
        {
            foreach (FieldInfo f in Fields(c.GetType()))
            {
                if (f.GetValue(c) != null) continue;
                if (f.FieldType == typeof(string)) f.SetValue(c, "");
                else if (f.FieldType.IsArray) f.SetValue(c, Array.CreateInstance(f.FieldType.GetElementType(), 0));
                else if (IsList(f.FieldType)) f.SetValue(c, Activator.CreateInstance(f.FieldType));
            }
        }

        internal static void Copy(Component src, Component dst, Dictionary<Object, Object> map)
        {
            foreach (FieldInfo f in Fields(src.GetType())) f.SetValue(dst, Value(f.GetValue(src), map));
            Defaults(dst);
        }

        static object Value(object v, Dictionary<Object, Object> map)
        {
            Object o = v as Object;
            if (!ReferenceEquals(o, null)) { Object copy; return map.TryGetValue(o, out copy) ? copy : o; }
            Array a = v as Array;
            if (a != null)
            {
                Array c = Array.CreateInstance(a.GetType().GetElementType(), a.Length);
                for (int i = 0; i < a.Length; i++) c.SetValue(Value(a.GetValue(i), map), i);
                return c;
            }
            IList l = v as IList;
            if (l != null)
            {
                IList c = (IList)Activator.CreateInstance(v.GetType());
                foreach (object x in l) c.Add(Value(x, map));
                return c;
            }
            return v;
        }
    }

    public static class Time
    {
        public static float deltaTime = 0.02f, fixedDeltaTime = 0.02f, time;
        public static int frameCount;
    }

    public static class Screen
    {
        /// <summary>
        /// A fixed 960 by 640 screen here; Unity reports the size of the real display or window.
        /// </summary>
        public static int width = 960, height = 640;
    }

    public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

    public struct Touch
    {
        public int fingerId;
        public Vector2 position, deltaPosition;
        public TouchPhase phase;
    }

    public static class Input
    {
        static Touch[] touches = new Touch[0];
        /// <summary>The touches of the coming frame (the device's part, played by the start program).</summary>
        public static void SetTouches(params Touch[] frameTouches) { touches = frameTouches; }
        public static int touchCount { get { return touches.Length; } }
        public static Touch GetTouch(int index) { return touches[index]; }
    }

    public static class Debug
    {
        public static void Log(object message) { Console.WriteLine(message); }
        public static void LogWarning(object message) { Console.WriteLine("Warning: " + message); }
        public static void LogError(object message) { Console.WriteLine("Error: " + message); }
        public static void LogException(Exception e) { Console.WriteLine("Exception: " + e); }
    }

    /// <summary>Kept in PlayerPrefs.txt under Application.persistentDataPath, so they last across runs.</summary>
    public static class PlayerPrefs
    {
        static Dictionary<string, int> values;
        static string File { get { return Path.Combine(Application.persistentDataPath, "PlayerPrefs.txt"); } }

        internal static void Reload() { values = null; }

        static Dictionary<string, int> Values
        {
            get
            {
                if (values != null) return values;
                values = new Dictionary<string, int>();
                if (System.IO.File.Exists(File))
                    foreach (string line in System.IO.File.ReadAllLines(File))
                    {
                        string[] kv = line.Split('=');
                        if (kv.Length == 2) values[kv[0]] = int.Parse(kv[1]);
                    }
                return values;
            }
        }

        public static int GetInt(string key, int defaultValue) { int v; return Values.TryGetValue(key, out v) ? v : defaultValue; }
        public static void SetInt(string key, int value) { Values[key] = value; }
        public static void Save()
        {
            List<string> lines = new List<string>();
            foreach (KeyValuePair<string, int> kv in Values) lines.Add(kv.Key + "=" + kv.Value);
            System.IO.File.WriteAllLines(File, lines);
        }
    }

    public static class Application
    {
        /// <summary>Where saved preferences and screenshots go; the working directory unless the start program sets it.</summary>
        public static string persistentDataPath = Environment.CurrentDirectory;

        /// <summary>
        /// Only prints the address here; Unity hands it to the system to open.
        /// </summary>
        public static void OpenURL(string url) { Console.WriteLine("OpenURL " + url); }

        /// <summary>Writes a blank one-pixel placeholder image under the given name.</summary>
        public static void CaptureScreenshot(string filename)
        {
            File.WriteAllBytes(Path.Combine(persistentDataPath, filename), Convert.FromBase64String(
                "iVBORw0KGgoAAAANSUhEUgAAAAEAAAABCAIAAACQd1PeAAAADElEQVR4nGP4//8/AAX+Av4N70a4AAAAAElFTkSuQmCC"));
            Console.WriteLine("Screenshot " + filename);
        }
    }

    public static class RenderSettings
    {
        public static Color fogColor;
        public static Material skybox;
    }

    public static class Physics
    {
        /// <summary>
        /// Every collider is hit as a sphere of worldRadius around its position here, while Unity
        /// casts against the real collider shape.
        /// </summary>
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance)
        {
            hitInfo = new RaycastHit { distance = float.MaxValue };
            direction = direction.normalized;
            foreach (Collider c in Scene.Colliders())
            {
                Vector3 oc = c.transform.position - origin;
                float along = Vector3.Dot(oc, direction), r = c.worldRadius;
                float d2 = Vector3.Dot(oc, oc) - along * along;
                if (d2 > r * r) continue;
                float t = along - (float)Math.Sqrt(r * r - d2);
                if (t >= 0 && t <= maxDistance && t < hitInfo.distance)
                    hitInfo = new RaycastHit { distance = t, point = origin + direction * t, collider = c };
            }
            return hitInfo.collider != null;
        }
    }

    /// <summary>Editor drawing: nothing is drawn here.</summary>
    public static class Gizmos
    {
        public static Color color;
        public static void DrawLine(Vector3 from, Vector3 to) { }
        public static void DrawWireSphere(Vector3 center, float radius) { }
    }
}
