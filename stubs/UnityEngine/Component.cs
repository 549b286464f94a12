// Stand-in for UnityEngine's Component and Behaviour (plain, in-process).
using System;

namespace UnityEngine
{
    public class Component : Object
    {
        internal static GameObject s_Next;
        internal GameObject m_GameObject;
        internal bool m_Awoken, m_OnEnabled, m_Started, m_StartQueued;

        /// <summary>
        /// In this stub the owning object comes from s_Next, which Engine.NewComponent sets only
        /// while it creates the component; a component built any other way starts with no object.
        /// </summary>
        protected Component() { m_GameObject = s_Next; }

        public GameObject gameObject => m_GameObject;
        public Transform transform => m_GameObject.transform;
        public override string name { get => m_GameObject.name; set => m_GameObject.name = value; }
        public string tag { get => m_GameObject.tag; set => m_GameObject.tag = value; }
        public bool CompareTag(string tag) => m_GameObject.tag == tag;
        public T GetComponent<T>() => m_GameObject.GetComponent<T>();
        public Component GetComponent(Type type) => m_GameObject.GetComponent(type);
        public T[] GetComponents<T>() => m_GameObject.GetComponents<T>();
        public T GetComponentInChildren<T>(bool includeInactive = false) => m_GameObject.GetComponentInChildren<T>(includeInactive);
        public void SendMessage(string methodName, object value = null) => m_GameObject.SendMessage(methodName, value);
    }

    /// <summary>A component that can be enabled; OnEnable/OnDisable follow enabled and the object's active state.</summary>
    public class Behaviour : Component
    {
        internal bool m_Enabled = true;

        public bool enabled
        {
            get => m_Enabled;
            set { if (m_Enabled != value) { m_Enabled = value; Engine.Refresh(this); } }
        }

        public bool isActiveAndEnabled => m_OnEnabled && !m_Destroyed;
    }
}
