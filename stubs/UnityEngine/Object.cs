// Stand-in for UnityEngine's Object: names, copies and destruction (plain, in-process).
using System;

namespace UnityEngine
{
    /// <summary>Base of everything the engine owns. A destroyed object equals null and is false as a bool.</summary>
    public class Object
    {
        string m_Name = "";
        internal bool m_Destroyed;

        public virtual string name { get => m_Name; set => m_Name = value; }
        public override string ToString() => name + " (" + GetType().FullName + ")";

        internal static bool Alive(Object o) => !ReferenceEquals(o, null) && !o.m_Destroyed;
        public static implicit operator bool(Object o) => Alive(o);
        public static bool operator ==(Object a, Object b) => Alive(a) && Alive(b) ? ReferenceEquals(a, b) : Alive(a) == Alive(b);
        public static bool operator !=(Object a, Object b) => !(a == b);

        public static T Instantiate<T>(T original) where T : Object => (T)Engine.Copy(original, null, false, null);
        public static T Instantiate<T>(T original, Transform parent, bool instantiateInWorldSpace = false) where T : Object
            => (T)Engine.Copy(original, parent, instantiateInWorldSpace, null);
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation, Transform parent = null) where T : Object
            => (T)Engine.Copy(original, parent, true, Tuple.Create(position, rotation));

        /// <summary>Destroys the object (a GameObject with its children) at the end of the current frame.</summary>
        public static void Destroy(Object obj) { if (Alive(obj)) Engine.s_DestroyQueue.Add(obj); }

        /// <summary>Keeps a root GameObject (or the object of a component on one) across scene loads.</summary>
        public static void DontDestroyOnLoad(Object target)
        {
            GameObject go = target is Component ? ((Component)target).gameObject : target as GameObject;
            if (go != null && go.transform.parent != null) Debug.LogWarning("DontDestroyOnLoad only works for root GameObjects.");
            else if (go != null) go.m_Keep = true;
        }

        /// <summary>The first object of the type on an active GameObject, in hierarchy order.</summary>
        public static T FindObjectOfType<T>() where T : Object => (T)FindObjectOfType(typeof(T));

        public static Object FindObjectOfType(Type type)
        {
            Object found = null;
            Engine.Walk(go => found = found ?? (type.IsInstanceOfType(go) ? (Object)go : go.GetComponent(type)));
            return found;
        }
    }
}
