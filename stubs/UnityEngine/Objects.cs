// Stand-in for the Unity engine (UnityEngine): objects, components, game objects and transforms.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    [AttributeUsage(AttributeTargets.Field)] public sealed class SerializeField : Attribute { }
    [AttributeUsage(AttributeTargets.Field)] public sealed class HideInInspector : Attribute { }

    public class Object
    {
        public string name = "";
        internal bool destroyed;
        static int counter;
        internal readonly int id = ++counter;

        /// <summary>A destroyed object compares equal to null, as in Unity.</summary>
        public static bool operator ==(Object a, Object b)
        {
            bool aNull = ReferenceEquals(a, null) || a.destroyed, bNull = ReferenceEquals(b, null) || b.destroyed;
            return aNull || bNull ? aNull && bNull : ReferenceEquals(a, b);
        }
        public static bool operator !=(Object a, Object b) { return !(a == b); }
        public static implicit operator bool(Object o) { return o != null; }
        public override bool Equals(object o) { return o is Object && this == (Object)o; }
        public override int GetHashCode() { return System.Runtime.CompilerServices.RuntimeHelpers.GetHashCode(this); }
        public override string ToString() { return name; }

        public static Object Instantiate(Object original) { return Scene.Clone(original); }

        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
        {
            Object copy = Scene.Clone(original);
            Transform t = copy is GameObject ? ((GameObject)copy).transform : ((Component)copy).transform;
            t.position = position;
            t.rotation = rotation;
            return copy;
        }

        public static void Destroy(Object obj) { Destroy(obj, 0); }
        public static void Destroy(Object obj, float t) { if (obj != null) Scene.DestroyLater(obj, Time.time + t); }

        /// <summary>
        /// Only components of active game objects are searched here, so asking for GameObject
        /// itself finds nothing, while Unity's FindObjectsOfType also returns active game objects.
        /// </summary>
        public static T[] FindObjectsOfType<T>() where T : Object { return Scene.FindActive<T>(); }
    }

    public class Component : Object
    {
        internal GameObject go;
        public GameObject gameObject { get { return go; } }
        public Transform transform { get { return go.transform; } }
        /// <summary>
        /// Any string is taken as a tag here; Unity throws when the tag is not defined in the
        /// project's tag list.
        /// </summary>
        public string tag { get { return go.tag; } set { go.tag = value; } }
        public Rigidbody rigidbody { get { return GetComponent<Rigidbody>(); } }
        public Renderer renderer { get { return GetComponent<Renderer>(); } }
        public Animation animation { get { return GetComponent<Animation>(); } }
        public T GetComponent<T>() where T : Component { return go.GetComponent<T>(); }
        public void SendMessage(string method) { go.SendMessage(method); }
    }

    public class Behaviour : Component
    {
        [SerializeField] bool m_Enabled = true;
        public bool enabled { get { return m_Enabled; } set { m_Enabled = value; Scene.Refresh(go); } }
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, onEnabled, started;
    }

    public class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool activeSelf_ = true, inScene = true;
        public string tag = "Untagged";
        public bool isStatic;
        public readonly Transform transform;

        public GameObject() : this("New Game Object") { }

        public GameObject(string name, params Type[] components)
        {
            this.name = name;
            transform = new Transform();
            transform.go = this;
            this.components.Add(transform);
            Scene.Register(this);
            foreach (Type t in components) AddComponent(t);
        }

        public GameObject gameObject { get { return this; } }
        public bool activeSelf { get { return activeSelf_; } }
        public bool activeInHierarchy
        {
            get { return activeSelf_ && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
        }

        public void SetActive(bool value)
        {
            if (activeSelf_ == value) return;
            activeSelf_ = value;
            Scene.Refresh(this);
        }

        public Animation animation { get { return GetComponent<Animation>(); } }

        public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

        public Component AddComponent(Type t)
        {
            Component c = (Component)Activator.CreateInstance(t, true);
            c.go = this;
            c.name = name;
            Serializer.Defaults(c);
            components.Add(c);
            Scene.Refresh(this);
            return c;
        }

        public T GetComponent<T>() where T : Component
        {
            foreach (Component c in components) if (c is T && !c.destroyed) return (T)c;
            return null;
        }

        internal IEnumerable<GameObject> Hierarchy()
        {
            yield return this;
            foreach (Transform child in transform.children.ToArray())
                foreach (GameObject g in child.gameObject.Hierarchy()) yield return g;
        }

        /// <summary>Calls the method of that name on this object's behaviours.</summary>
        public void SendMessage(string method)
        {
            bool found = false;
            foreach (Component c in components.ToArray())
                if (c is MonoBehaviour && Scene.Call((MonoBehaviour)c, method)) found = true;
            if (!found) Debug.LogError("SendMessage " + method + " has no receiver!");
        }
    }

    public class Transform : Component
    {
        internal readonly List<Transform> children = new List<Transform>();
        Transform parent_;
        [SerializeField] Vector3 m_LocalPosition;
        [SerializeField] Quaternion m_LocalRotation = Quaternion.identity;
        [SerializeField] Vector3 m_LocalScale = Vector3.one;

        public Vector3 localPosition { get { return m_LocalPosition; } set { m_LocalPosition = value; } }
        public Quaternion localRotation { get { return m_LocalRotation; } set { m_LocalRotation = value; } }
        public Vector3 localScale { get { return m_LocalScale; } set { m_LocalScale = value; } }
        public Vector3 lossyScale { get { return parent_ == null ? m_LocalScale : Vector3.Scale(parent_.lossyScale, m_LocalScale); } }

        public Transform parent
        {
            get { return parent_; }
            set
            {
                // The world position, rotation and scale stay as they were.
                Vector3 p = position, s = lossyScale;
                Quaternion r = rotation;
                if (parent_ != null) parent_.children.Remove(this);
                parent_ = value;
                if (value != null) value.children.Add(this);
                rotation = r;
                position = p;
                Vector3 ps = value == null ? Vector3.one : value.lossyScale;
                m_LocalScale = new Vector3(Div(s.x, ps.x), Div(s.y, ps.y), Div(s.z, ps.z));
                Scene.Refresh(gameObject);
            }
        }

        internal void SetParentRaw(Transform value)
        {
            parent_ = value;
            if (value != null) value.children.Add(this);
        }

        static float Div(float a, float b) { return b == 0 ? 0 : a / b; }

        public Vector3 position
        {
            get { return parent_ == null ? m_LocalPosition : parent_.TransformPoint(m_LocalPosition); }
            set { m_LocalPosition = parent_ == null ? value : parent_.InverseTransformPoint(value); }
        }

        public Quaternion rotation
        {
            get { return parent_ == null ? m_LocalRotation : parent_.rotation * m_LocalRotation; }
            set { m_LocalRotation = parent_ == null ? value : Quaternion.Inverse(parent_.rotation) * value; }
        }

        public Vector3 eulerAngles { get { return rotation.eulerAngles; } set { rotation = Quaternion.Euler(value); } }
        public Vector3 localEulerAngles { get { return m_LocalRotation.eulerAngles; } set { m_LocalRotation = Quaternion.Euler(value); } }
        public Vector3 forward { get { return rotation * Vector3.forward; } }
        public Vector3 right { get { return rotation * Vector3.right; } }
        public Vector3 up { get { return rotation * Vector3.up; } }

        public Vector3 TransformPoint(Vector3 p) { return position + rotation * Vector3.Scale(lossyScale, p); }

        public Vector3 InverseTransformPoint(Vector3 p)
        {
            Vector3 l = Quaternion.Inverse(rotation) * (p - position), s = lossyScale;
            return new Vector3(Div(l.x, s.x), Div(l.y, s.y), Div(l.z, s.z));
        }

        /// <summary>Turns by Euler angles about the local axes.</summary>
        public void Rotate(Vector3 eulers) { m_LocalRotation = m_LocalRotation * Quaternion.Euler(eulers); }

        public void LookAt(Vector3 worldPosition) { rotation = Quaternion.LookRotation(worldPosition - position, Vector3.up); }
        public void LookAt(Transform target) { LookAt(target.position); }
    }
}
