// Stand-in for UnityEngine's Animator: named states with a length, and animation events (plain, in-process).
using System.Collections.Generic;

namespace UnityEngine
{
    public struct AnimatorStateInfo
    {
        internal string m_Name;

        public bool IsName(string name) { return m_Name != null && (name == m_Name || name == "Base Layer." + m_Name); }
    }

    /// <summary>
    /// Plays one state at a time, advancing with scaled time in the frame's update phase. A state with a length
    /// returns to the default state after it (the default state loops); an animation event calls a method by
    /// name on the object's components when the state's time passes it. Enabling resets to the default state.
    /// Scene builders set it up with AddState and AddEvent (stand-in only).
    /// </summary>
    public class Animator : Behaviour
    {
        sealed class State
        {
            public string name;
            public float length;
            public readonly List<KeyValuePair<float, string>> events = new List<KeyValuePair<float, string>>();
        }

        Dictionary<string, State> m_States = new Dictionary<string, State>();
        State m_Default, m_Current;
        float m_Time;
        int m_NextEvent, m_Plays;

        /// <summary>Stand-in only: adds a state; a length of 0 holds the state until another is played.</summary>
        public void AddState(string name, float length, bool isDefault = false)
        {
            m_States[name] = new State { name = name, length = length };
            if (isDefault || m_Default == null) Begin(m_Default = m_States[name], 0f);
        }

        /// <summary>Stand-in only: time seconds into the state, the method is called on the object's components.</summary>
        public void AddEvent(string state, float time, string method)
        {
            List<KeyValuePair<float, string>> events = m_States[state].events;
            events.Insert(events.FindLastIndex(e => e.Key <= time) + 1, new KeyValuePair<float, string>(time, method));
        }

        /// <summary>Plays the state from normalizedTime (0 to 1); without it, a state already playing goes on.</summary>
        public void Play(string stateName, int layer = -1, float normalizedTime = float.NegativeInfinity)
        {
            State s;
            if (!m_States.TryGetValue(stateName, out s)) Debug.LogWarning("Animator.GotoState: State could not be found: " + stateName);
            else if (!float.IsNegativeInfinity(normalizedTime)) Begin(s, normalizedTime * s.length);
            else if (s != m_Current) Begin(s, 0f);
        }

        /// <summary>A trigger named like a state plays that state from its start; other triggers do nothing.</summary>
        public void SetTrigger(string name) { if (m_States.ContainsKey(name)) Play(name, -1, 0f); }

        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex)
        {
            return m_Current == null ? default(AnimatorStateInfo) : new AnimatorStateInfo { m_Name = m_Current.name };
        }

        void Begin(State s, float time)
        {
            m_Plays++;
            m_Current = s;
            m_Time = time;
            m_NextEvent = s.events.FindIndex(e => e.Key >= time);
            if (m_NextEvent < 0) m_NextEvent = s.events.Count;
        }

        void OnEnable() { if (m_Default != null) Begin(m_Default, 0f); }

        internal void Advance(float dt)
        {
            if (m_Current == null) return;
            m_Time += dt;
            for (int guard = 0; guard < 100; guard++)
            {
                State s = m_Current;
                int plays = m_Plays;
                float end = s.length > 0f ? s.length : float.PositiveInfinity;
                while (m_NextEvent < s.events.Count && s.events[m_NextEvent].Key <= m_Time && s.events[m_NextEvent].Key <= end)
                {
                    m_GameObject.SendMessage(s.events[m_NextEvent++].Value);
                    if (plays != m_Plays || !isActiveAndEnabled) return;
                }
                if (m_Time < end) return;
                float left = m_Time - end;
                if (s == m_Default) { m_Time = left; m_NextEvent = 0; }
                else { Begin(m_Default, 0f); m_Time = left; }
            }
        }
    }
}
