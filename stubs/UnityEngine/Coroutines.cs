// Stand-in for UnityEngine's coroutines, yield instructions and Invoke timers (plain, in-process).
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class YieldInstruction { }

    /// <summary>Waits the given seconds of scaled time.</summary>
    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float m_Seconds;
        public WaitForSeconds(float seconds) { m_Seconds = seconds; }
    }

    /// <summary>Resumes at the end of the frame, after the tweens.</summary>
    public sealed class WaitForEndOfFrame : YieldInstruction { }

    /// <summary>Waits while keepWaiting is true (checked once a frame).</summary>
    public abstract class CustomYieldInstruction : IEnumerator
    {
        public abstract bool keepWaiting { get; }
        public object Current => null;
        public bool MoveNext() => keepWaiting;
        public virtual void Reset() { }
    }

    /// <summary>Waits the given seconds of unscaled time (goes on while Time.timeScale is 0).</summary>
    public sealed class WaitForSecondsRealtime : CustomYieldInstruction
    {
        readonly double m_Until;
        public WaitForSecondsRealtime(float time) { m_Until = Time.s_Unscaled + time - 1e-6; }
        public override bool keepWaiting => Time.s_Unscaled < m_Until;
    }

    public sealed class WaitUntil : CustomYieldInstruction
    {
        readonly Func<bool> m_Predicate;
        public WaitUntil(Func<bool> predicate) { m_Predicate = predicate; }
        public override bool keepWaiting => !m_Predicate();
    }

    /// <summary>A background operation such as LoadSceneAsync; yielding it waits until isDone.</summary>
    public class AsyncOperation : YieldInstruction
    {
        internal bool m_Done;
        public bool isDone => m_Done;
    }

    /// <summary>A running coroutine; yielding it waits until it ends.</summary>
    public sealed class Coroutine : YieldInstruction
    {
        internal MonoBehaviour m_Owner;
        internal IEnumerator m_Routine;
        internal object m_Wait;
        internal int m_Frame;
        internal bool m_AtEof, m_Done, m_Nested;
        internal double m_Until;
        internal Coroutine m_Waiter;
        internal Coroutine() { }
    }

    /// <summary>
    /// Runs the coroutines for the frame loop: a yield resumes on a later frame (WaitForEndOfFrame: at the end
    /// of this one), a coroutine waiting for another resumes at the scheduler's next pass after it ends.
    /// </summary>
    internal static class Coroutines
    {
        static readonly List<Coroutine> s_All = new List<Coroutine>();
        static readonly List<Timer> s_Timers = new List<Timer>();

        sealed class Timer { public MonoBehaviour owner; public string method; public double due; public float repeat; public bool dead; }

        internal static Coroutine Start(MonoBehaviour owner, IEnumerator routine, Coroutine waiter)
        {
            var c = new Coroutine { m_Owner = owner, m_Routine = routine, m_Waiter = waiter, m_Nested = waiter != null };
            owner.m_Coroutines.Add(c);
            s_All.Add(c);
            Step(c);
            return c;
        }

        static void Step(Coroutine c)
        {
            bool more = false;
            try { more = c.m_Routine.MoveNext(); }
            catch (Exception e) { Debug.LogException(e); }
            if (!more) End(c);
            if (c.m_Done) return;
            object y = c.m_Wait = c.m_Routine.Current;
            c.m_Frame = Time.frameCount;
            c.m_AtEof = Engine.s_Eof;
            if (y is WaitForSeconds) c.m_Until = Time.s_Time + ((WaitForSeconds)y).m_Seconds - 1e-6;
            else if (y is Coroutine)
            {
                if (((Coroutine)y).m_Done) c.m_Wait = null;
                else ((Coroutine)y).m_Waiter = c;
            }
            else if (y is IEnumerator && !(y is CustomYieldInstruction))
            {
                Coroutine child = Start(c.m_Owner, (IEnumerator)y, c);
                c.m_Wait = child.m_Done ? null : child;
            }
        }

        static void End(Coroutine c)
        {
            Stop(c);
            Coroutine w = c.m_Waiter;
            if (w != null && !w.m_Done && w.m_Wait == c) { w.m_Wait = null; w.m_Frame = -1; }
        }

        internal static void Stop(Coroutine c)
        {
            if (c.m_Done) return;
            c.m_Done = true;
            c.m_Owner.m_Coroutines.Remove(c);
            var child = c.m_Wait as Coroutine;
            if (child != null && child.m_Nested) Stop(child);
        }

        static bool Ready(Coroutine c)
        {
            object w = c.m_Wait;
            if (w is Coroutine || w is WaitForEndOfFrame || Time.frameCount <= c.m_Frame) return false;
            if (w is WaitForSeconds) return Time.s_Time >= c.m_Until;
            if (w is AsyncOperation) return ((AsyncOperation)w).isDone;
            if (!(w is CustomYieldInstruction)) return true;
            try { return !((CustomYieldInstruction)w).keepWaiting; }
            catch (Exception e) { Debug.LogException(e); Stop(c); return false; }
        }

        /// <summary>Resumes the coroutines whose wait is over (eof: those waiting for the end of the frame).</summary>
        internal static void Pass(bool eof)
        {
            foreach (Coroutine c in s_All.ToArray())
                if (!c.m_Done && (eof ? c.m_Wait is WaitForEndOfFrame && (Time.frameCount > c.m_Frame || !c.m_AtEof) : Ready(c))) Step(c);
            s_All.RemoveAll(c => c.m_Done);
        }

        internal static void AddInvoke(MonoBehaviour owner, string method, float time, float repeat)
        {
            if (Messages.Find(owner.GetType(), method) == null) Debug.LogError("Trying to Invoke method: " + owner.GetType().Name + "." + method + " couldn't be called.");
            else s_Timers.Add(new Timer { owner = owner, method = method, due = Time.s_Time + time - 1e-6, repeat = repeat });
        }

        /// <summary>Calls the Invoke timers that are due (scaled time); repeating ones are set again.</summary>
        internal static void RunInvokes()
        {
            foreach (Timer t in s_Timers.ToArray())
            {
                if (t.dead || Time.s_Time < t.due) continue;
                if (t.owner.m_Destroyed || t.repeat <= 0f) t.dead = true;
                else t.due += t.repeat;
                if (!t.owner.m_Destroyed) Messages.Send(t.owner, t.method);
            }
            s_Timers.RemoveAll(t => t.dead || t.owner.m_Destroyed);
        }

        internal static void Clear()
        {
            s_All.ForEach(c => c.m_Done = true);
            s_All.Clear();
            s_Timers.Clear();
        }
    }
}
