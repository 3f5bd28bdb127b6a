// Part of the engine stand-in: objects, game objects, components and transforms.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    /// <summary>
    /// Base of everything the engine owns; a destroyed object compares equal to null.
    /// </summary>
    public class Object
    {
        private static int s_NextId;
        internal readonly int m_Id = ++s_NextId;
        internal bool m_Destroyed;
        private string m_Name;

        public virtual string name { get { return m_Name; } set { m_Name = value; } }

        public static bool operator ==(Object a, Object b)
        {
            bool aNull = a is null || a.m_Destroyed;
            bool bNull = b is null || b.m_Destroyed;
            return aNull || bNull ? aNull && bNull : ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b) { return !(a == b); }

        public static implicit operator bool(Object o) { return !(o is null) && !o.m_Destroyed; }

        public override bool Equals(object other) { return other is Object o ? this == o : other == null && this == null; }

        public override int GetHashCode() { return m_Id; }

        public override string ToString() { return name + " (" + GetType().FullName + ")"; }

        /// <summary>Copies a game object (or the object of a component) with its components and children.</summary>
        public static T Instantiate<T>(T original) where T : Object
        {
            return (T)Serializer.Clone(original, false, Vector3.zero, Quaternion.identity);
        }

        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
        {
            return (T)Serializer.Clone(original, true, position, rotation);
        }

        /// <summary>Destroys the object at the end of the frame.</summary>
        public static void Destroy(Object obj)
        {
            if (obj != null)
            {
                Engine.s_Destroy.Add(obj);
            }
        }

        /// <summary>Keeps the root of the object's hierarchy through scene loads.</summary>
        public static void DontDestroyOnLoad(Object target)
        {
            GameObject go = target is Component c ? c.gameObject : target as GameObject;
            go.transform.root.gameObject.m_KeepOnLoad = true;
        }

        /// <summary>The first component of type T on a live, active object.</summary>
        public static T FindObjectOfType<T>() where T : Object
        {
            List<T> found = Engine.Live<T>();
            return found.Count > 0 ? found[0] : null;
        }
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> m_Components = new List<Component>();
        internal bool m_ActiveSelf = true;
        internal bool m_IsPrefab;
        internal bool m_KeepOnLoad;
        private readonly RectTransform m_Transform;

        /// <summary>
        /// Any string can be stored as a tag here, unlike Unity, which throws when you assign a tag
        /// that is not defined.
        /// </summary>
        public string tag = "Untagged";

        /// <summary>A new live, active root object.</summary>
        public GameObject(string name) : this(name, true)
        {
        }

        internal GameObject(string name, bool isRoot)
        {
            this.name = name;
            m_Transform = new RectTransform();
            m_Transform.m_GameObject = this;
            m_Components.Add(m_Transform);
            if (isRoot)
            {
                Engine.s_Roots.Add(this);
            }
        }

        public Transform transform { get { return m_Transform; } }
        public GameObject gameObject { get { return this; } }
        public bool activeSelf { get { return m_ActiveSelf; } }

        public bool activeInHierarchy
        {
            get { return m_ActiveSelf && (m_Transform.m_Parent == null || m_Transform.m_Parent.gameObject.activeInHierarchy); }
        }

        /// <summary>True when the object belongs to the running world (not destroyed, not under a prefab).</summary>
        internal bool IsLive { get { return !m_Destroyed && !transform.root.gameObject.m_IsPrefab; } }

        internal bool Running { get { return IsLive && activeInHierarchy; } }

        public bool CompareTag(string value) { return tag == value; }

        public void SetActive(bool value)
        {
            if (m_ActiveSelf == value)
            {
                return;
            }
            bool was = Running;
            m_ActiveSelf = value;
            Engine.Transition(this, was);
        }

        public T AddComponent<T>() where T : Component
        {
            return (T)AddComponent(typeof(T));
        }

        /// <summary>Adds the component (and any it requires); on a running object it wakes at once.</summary>
        public Component AddComponent(Type type)
        {
            foreach (RequireComponent r in type.GetCustomAttributes(typeof(RequireComponent), true))
            {
                if (GetComponent(r.m_Type) == null)
                {
                    AddComponent(r.m_Type);
                }
            }
            Component c = (Component)Activator.CreateInstance(type, true);
            c.m_GameObject = this;
            m_Components.Add(c);
            if (Running && c is MonoBehaviour m)
            {
                Engine.Wake(m);
            }
            return c;
        }

        public T GetComponent<T>()
        {
            return m_Components.OfType<T>().FirstOrDefault();
        }

        internal Component GetComponent(Type type)
        {
            return m_Components.Find(c => type.IsInstanceOfType(c));
        }

        public T GetComponentInChildren<T>(bool includeInactive = false)
        {
            T[] all = GetComponentsInChildren<T>(includeInactive);
            return all.Length > 0 ? all[0] : default(T);
        }

        public T[] GetComponentsInChildren<T>(bool includeInactive = false)
        {
            List<T> list = new List<T>();
            Collect(this, list, includeInactive);
            return list.ToArray();
        }

        private static void Collect<T>(GameObject go, List<T> list, bool includeInactive)
        {
            if (!includeInactive && !go.activeInHierarchy)
            {
                return;
            }
            list.AddRange(go.m_Components.OfType<T>());
            foreach (Transform child in go.transform.m_Children)
            {
                Collect(child.gameObject, list, includeInactive);
            }
        }
    }

    public class Component : Object
    {
        internal GameObject m_GameObject;

        public GameObject gameObject { get { return m_GameObject; } }
        public Transform transform { get { return m_GameObject.transform; } }
        public override string name { get { return m_GameObject.name; } set { m_GameObject.name = value; } }
        public string tag { get { return m_GameObject.tag; } set { m_GameObject.tag = value; } }

        public bool CompareTag(string value) { return m_GameObject.tag == value; }
        public T GetComponent<T>() { return m_GameObject.GetComponent<T>(); }
        public T GetComponentInChildren<T>(bool includeInactive = false) { return m_GameObject.GetComponentInChildren<T>(includeInactive); }
        public T[] GetComponentsInChildren<T>(bool includeInactive = false) { return m_GameObject.GetComponentsInChildren<T>(includeInactive); }
    }

    /// <summary>
    /// Position in the hierarchy. World position is the parent's world position plus the local one
    /// (rotation and scale do not compose).
    /// </summary>
    public class Transform : Component
    {
        internal Transform m_Parent;
        internal readonly List<Transform> m_Children = new List<Transform>();
        internal Vector3 m_LocalPosition;
        internal Quaternion m_Rotation = Quaternion.identity;
        internal Vector3 m_LocalScale = Vector3.one;

        public Vector3 localPosition { get { return m_LocalPosition; } set { m_LocalPosition = value; } }

        public Vector3 position
        {
            get { return m_Parent == null ? m_LocalPosition : m_Parent.position + m_LocalPosition; }
            set { m_LocalPosition = m_Parent == null ? value : value - m_Parent.position; }
        }

        public Quaternion rotation { get { return m_Rotation; } set { m_Rotation = value; } }
        public Vector3 localScale { get { return m_LocalScale; } set { m_LocalScale = value; } }
        public Transform parent { get { return m_Parent; } set { SetParent(value); } }
        public int childCount { get { return m_Children.Count; } }

        internal Transform root
        {
            get
            {
                Transform t = this;
                while (t.m_Parent != null)
                {
                    t = t.m_Parent;
                }
                return t;
            }
        }

        public Transform GetChild(int index) { return m_Children[index]; }

        public void SetParent(Transform parent) { SetParent(parent, true); }

        /// <summary>Moves this object under parent (null: a scene root); activation follows the new place.</summary>
        public void SetParent(Transform parent, bool worldPositionStays)
        {
            Vector3 world = position;
            bool was = gameObject.Running;
            if (m_Parent != null)
            {
                m_Parent.m_Children.Remove(this);
            }
            else
            {
                Engine.s_Roots.Remove(gameObject);
            }
            m_Parent = parent;
            if (parent != null)
            {
                parent.m_Children.Add(this);
            }
            else
            {
                Engine.s_Roots.Add(gameObject);
            }
            if (worldPositionStays)
            {
                position = world;
            }
            Engine.Transition(gameObject, was);
        }
    }

    /// <summary>Every transform is a RectTransform; anchoredPosition is the local x, y.</summary>
    public sealed class RectTransform : Transform
    {
        public Vector2 anchoredPosition
        {
            get { return m_LocalPosition; }
            set { m_LocalPosition = new Vector3(value.x, value.y, m_LocalPosition.z); }
        }

        /// <summary>
        /// sizeDelta is a plain stored value here that affects nothing else; in Unity it is tied to
        /// the rect and its anchors.
        /// </summary>
        public Vector2 sizeDelta { get; set; }
    }
}
