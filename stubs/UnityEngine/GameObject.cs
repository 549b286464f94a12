// Stand-in for UnityEngine's GameObject (plain, in-process).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public sealed class GameObject : Object
    {
        internal readonly List<Component> m_Components = new List<Component>();
        internal bool m_ActiveSelf = true, m_IsAsset, m_Keep, m_Dying;
        Transform m_Transform;

        public GameObject() : this("New Game Object") { }
        public GameObject(string name) : this(name, false, true) { }

        internal GameObject(string name, bool rect, bool root)
        {
            this.name = name;
            m_Transform = rect ? new RectTransform() : new Transform();
            m_Transform.m_GameObject = this;
            m_Components.Add(m_Transform);
            if (root) Engine.s_Roots.Add(this);
        }

        public string tag { get; set; } = "Untagged";
        public int layer { get; set; }
        public Transform transform => m_Transform;
        public GameObject gameObject => this;
        public bool activeSelf => m_ActiveSelf;
        public bool activeInHierarchy => m_ActiveSelf && !m_Dying && !m_Destroyed
            && (m_Transform.m_Parent == null ? !m_IsAsset : m_Transform.m_Parent.m_GameObject.activeInHierarchy);
        public bool CompareTag(string tag) => this.tag == tag;

        /// <summary>Sends OnEnable/OnDisable (and Awake the first time) down the hierarchy as the active state changes.</summary>
        public void SetActive(bool value)
        {
            if (m_ActiveSelf == value) return;
            m_ActiveSelf = value;
            Engine.RefreshTree(this);
        }

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

        /// <summary>
        /// Adds the component (after those its [RequireComponent] names), fills its serialization defaults, and
        /// sends Awake/OnEnable when the object is active.
        /// </summary>
        public Component AddComponent(Type type)
        {
            if (type == typeof(Transform)) return m_Transform;
            if (type == typeof(RectTransform)) return ToRectTransform();
            foreach (RequireComponent r in type.GetCustomAttributes(typeof(RequireComponent), true))
                foreach (Type t in r.m_Types) if (GetComponent(t) == null) AddComponent(t);
            Component c = Engine.NewComponent(type, this);
            Serializer.ApplyDefaults(c, 0);
            Engine.Refresh(c);
            return c;
        }

        RectTransform ToRectTransform()
        {
            Transform old = m_Transform;
            if (old is RectTransform) return (RectTransform)old;
            var rt = new RectTransform { m_GameObject = this, m_Parent = old.m_Parent, m_Children = old.m_Children };
            rt.CopyFrom(old);
            rt.m_Children.ForEach(c => c.m_Parent = rt);
            if (old.m_Parent != null) old.m_Parent.m_Children[old.m_Parent.m_Children.IndexOf(old)] = rt;
            m_Components[0] = m_Transform = rt;
            old.m_Destroyed = true;
            return rt;
        }

        /// <summary>
        /// Stand-in only, for scene builders: makes this object a prefab asset outside the scene. It and its
        /// children get no messages and are not found, listed or destroyed by scene loads; Instantiate copies
        /// it into the scene. Call it before adding components.
        /// </summary>
        public GameObject MarkAsPrefab()
        {
            m_Transform.SetParent(null, false);
            Engine.s_Roots.Remove(this);
            m_IsAsset = true;
            Engine.RefreshTree(this);
            return this;
        }

        public T GetComponent<T>()
        {
            foreach (Component c in m_Components) if (c is T) return (T)(object)c;
            return default(T);
        }

        public Component GetComponent(Type type) => m_Components.Find(type.IsInstanceOfType);
        public T[] GetComponents<T>() => m_Components.FindAll(c => c is T).ConvertAll(c => (T)(object)c).ToArray();

        /// <summary>The first component on this object or its children, depth first; only active objects unless includeInactive.</summary>
        public T GetComponentInChildren<T>(bool includeInactive = false)
            => Engine.Tree(this, !includeInactive).ConvertAll(go => go.GetComponent<T>()).Find(c => c != null);

        /// <summary>Calls the named method (any access level, with none or one parameter) on every component that has it.</summary>
        public void SendMessage(string methodName, object value = null)
        {
            foreach (Component c in m_Components.ToArray()) if (!c.m_Destroyed) Messages.Send(c, methodName, value);
        }
    }
}
