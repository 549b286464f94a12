// Stand-in for UnityEngine's MonoBehaviour and ScriptableObject, and the by-name message calls (plain, in-process).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    /// <summary>
    /// A script. Its messages (Awake, OnEnable, Start, FixedUpdate, Update, OnDisable, OnDestroy, ...) are
    /// found by name at any access level, most derived type first.
    /// </summary>
    public class MonoBehaviour : Behaviour
    {
        internal List<Coroutine> m_Coroutines = new List<Coroutine>();
        internal Action m_Update, m_FixedUpdate;

        /// <summary>Runs the routine up to its first yield now, then on as its yields allow.</summary>
        public Coroutine StartCoroutine(IEnumerator routine)
        {
            if (m_GameObject.activeInHierarchy) return Coroutines.Start(this, routine, null);
            Debug.LogError("Coroutine couldn't be started because the game object '" + name + "' is inactive!");
            return null;
        }

        public void StopCoroutine(IEnumerator routine) { m_Coroutines.FindAll(c => c.m_Routine == routine).ForEach(Coroutines.Stop); }
        public void StopAllCoroutines() { if (m_Coroutines.Count > 0) Array.ForEach(m_Coroutines.ToArray(), Coroutines.Stop); }

        /// <summary>Calls the named method of this script after time seconds of scaled time, then every repeatRate seconds.</summary>
        public void InvokeRepeating(string methodName, float time, float repeatRate) { Coroutines.AddInvoke(this, methodName, time, repeatRate); }
    }

    /// <summary>A data asset made with CreateInstance.</summary>
    public class ScriptableObject : Object
    {
        public static T CreateInstance<T>() where T : ScriptableObject
        {
            var s = (T)Activator.CreateInstance(typeof(T), true);
            Serializer.ApplyDefaults(s, 0);
            Messages.Send(s, "Awake");
            Messages.Send(s, "OnEnable");
            return s;
        }
    }

    /// <summary>Finds (cached per type) and calls message methods by name; exceptions are logged, as Unity does.</summary>
    internal static class Messages
    {
        static readonly Dictionary<KeyValuePair<Type, string>, MethodInfo> s_Cache = new Dictionary<KeyValuePair<Type, string>, MethodInfo>();
        static readonly Type[] s_Bases = { typeof(MonoBehaviour), typeof(Behaviour), typeof(Component), typeof(Object), typeof(ScriptableObject), typeof(object) };

        internal static MethodInfo Find(Type type, string name)
        {
            var key = new KeyValuePair<Type, string>(type, name);
            MethodInfo found;
            if (s_Cache.TryGetValue(key, out found)) return found;
            for (Type t = type; found == null && Array.IndexOf(s_Bases, t) < 0; t = t.BaseType)
                found = Array.Find(t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly),
                    m => m.Name == name && !m.IsGenericMethodDefinition && m.GetParameters().Length <= 1);
            return s_Cache[key] = found;
        }

        internal static object Send(object target, string name, object arg = null)
        {
            MethodInfo m = Find(target.GetType(), name);
            if (m == null) return null;
            try
            {
                ParameterInfo[] ps = m.GetParameters();
                if (ps.Length == 1 && arg == null && ps[0].ParameterType.IsValueType) arg = Activator.CreateInstance(ps[0].ParameterType);
                return m.Invoke(target, BindingFlags.DoNotWrapExceptions, null, ps.Length == 0 ? null : new[] { arg }, null);
            }
            catch (Exception e)
            {
                Debug.LogException(e);
                return null;
            }
        }

        /// <summary>A delegate for a parameterless void message, or null.</summary>
        internal static Action Bind(object target, string name)
        {
            MethodInfo m = Find(target.GetType(), name);
            if (m == null || m.GetParameters().Length != 0 || m.ReturnType != typeof(void)) return null;
            return (Action)m.CreateDelegate(typeof(Action), target);
        }

        internal static void Run(Action a)
        {
            try { a(); }
            catch (Exception e) { Debug.LogException(e); }
        }
    }
}
