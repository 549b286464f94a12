// Stand-in for UnityEngine.Events (UnityEvent and UnityAction; runtime listeners only).
using System.Collections.Generic;

namespace UnityEngine.Events
{
    public delegate void UnityAction();
    public delegate void UnityAction<T0>(T0 arg0);

    /// <summary>Shared listener list of the event types; listeners added while invoking wait for the next call.</summary>
    public abstract class UnityEventBase
    {
        protected readonly List<System.Delegate> m_Calls = new List<System.Delegate>();

        protected void Add(System.Delegate call) { if (call != null) m_Calls.Add(call); }

        /// <summary>
        /// Removes only the first matching listener, unlike Unity, which removes every runtime
        /// listener with the same target and method.
        /// </summary>
        protected void Remove(System.Delegate call) { m_Calls.Remove(call); }

        protected System.Delegate[] Snapshot() { return m_Calls.ToArray(); }
    }

    [System.Serializable]
    public class UnityEvent : UnityEventBase
    {
        public void AddListener(UnityAction call) { Add(call); }

        public void RemoveListener(UnityAction call) { Remove(call); }

        public void Invoke()
        {
            foreach (System.Delegate call in Snapshot()) ((UnityAction)call)();
        }
    }

    [System.Serializable]
    public class UnityEvent<T0> : UnityEventBase
    {
        public void AddListener(UnityAction<T0> call) { Add(call); }

        public void RemoveListener(UnityAction<T0> call) { Remove(call); }

        public void Invoke(T0 arg0)
        {
            foreach (System.Delegate call in Snapshot()) ((UnityAction<T0>)call)(arg0);
        }
    }
}
