using System;
using System.Collections.Generic;
using UnityEngine;

namespace ObserverFramework
{
    /// <summary>
    /// Routes events by EventID to every registered listener. Made on first use on its own
    /// GameObject that survives scene loads.
    /// </summary>
    public class EventDispatcher : MonoBehaviour
    {
        private static EventDispatcher s_Instance;

        private Dictionary<EventID, Action<object>> m_Listeners = new Dictionary<EventID, Action<object>>();

        public static EventDispatcher Instance
        {
            get
            {
                if (s_Instance == null)
                {
                    GameObject go = new GameObject("EventDispatcher");
                    DontDestroyOnLoad(go);
                    s_Instance = go.AddComponent<EventDispatcher>();
                }
                return s_Instance;
            }
        }

        /// <summary>
        /// True while a dispatcher exists; lets OnDestroy handlers remove listeners without making
        /// a new dispatcher during teardown.
        /// </summary>
        public static bool HasInstance()
        {
            return s_Instance != null;
        }

        private void OnDestroy()
        {
            if (s_Instance == this)
            {
                s_Instance = null;
            }
        }

        public void RegisterListener(EventID eventID, Action<object> callback)
        {
            Action<object> current;
            m_Listeners.TryGetValue(eventID, out current);
            m_Listeners[eventID] = current + callback;
        }

        public void RemoveListener(EventID eventID, Action<object> callback)
        {
            Action<object> current;
            if (m_Listeners.TryGetValue(eventID, out current))
            {
                current -= callback;
                if (current == null)
                    m_Listeners.Remove(eventID);
                else
                    m_Listeners[eventID] = current;
            }
        }

        /// <summary>
        /// Calls the listeners registered when the post starts, in order; listeners added or removed
        /// meanwhile take effect from the next post. A listener whose component was destroyed
        /// without removing itself is dropped instead of called.
        /// </summary>
        public void PostEvent(EventID eventID, object param = null)
        {
            Action<object> callbacks;
            if (!m_Listeners.TryGetValue(eventID, out callbacks) || callbacks == null)
            {
                return;
            }

            foreach (Delegate d in callbacks.GetInvocationList())
            {
                UnityEngine.Object target = d.Target as UnityEngine.Object;
                if (!ReferenceEquals(target, null) && target == null)
                {
                    RemoveListener(eventID, (Action<object>)d);
                    continue;
                }
                ((Action<object>)d)(param);
            }
        }
    }

    /// <summary>
    /// Shorthands so a MonoBehaviour writes this.RegisterListener / this.PostEvent.
    /// </summary>
    public static class EventDispatcherExtension
    {
        public static void RegisterListener(this MonoBehaviour listener, EventID eventID, Action<object> callback)
        {
            EventDispatcher.Instance.RegisterListener(eventID, callback);
        }

        public static void PostEvent(this MonoBehaviour sender, EventID eventID, object param = null)
        {
            EventDispatcher.Instance.PostEvent(eventID, param);
        }
    }
}
