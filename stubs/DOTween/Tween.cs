// Stand-in for DOTween's Tween, Tweener and Sequence (DG.Tweening): plain timing, loops, delays, ease-out and callbacks.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening
{
    public abstract class Tween
    {
        public object target;
        public TweenCallback onPlay, onStepComplete, onComplete;

        internal bool active = true, isIndependentUpdate, autoKill = true, started, isComplete;
        internal float delay, duration, elapsed;
        internal int loops = 1, completedLoops;
        /// <summary>Tweeners ease out (DOTween's default OutQuad); sequences and shakes run linear.</summary>
        internal bool easeOut;
        internal Sequence sequence;

        protected Tween() { DOTween.Add(this); }

        /// <summary>Delay plus every loop; infinite with loops -1.</summary>
        internal float FullDuration => delay + (loops < 0 ? float.PositiveInfinity : duration * loops);

        internal bool IsTargetDestroyed() => target is UnityEngine.Object && (target as UnityEngine.Object) == null;

        internal void Advance(float dt)
        {
            if (active && !isComplete) Goto(elapsed + dt);
        }

        /// <summary>Moves to a time counted from creation (delay included) and calls what was passed.</summary>
        internal void Goto(float time)
        {
            elapsed = time;
            if (!started)
            {
                if (time < delay) return;
                started = true;
                Startup();
                Call(onPlay);
            }
            float t = time - delay;
            bool done = duration <= 0 || (loops >= 0 && t >= duration * loops);
            int loop = done ? Math.Max(loops, 1) : (int)(t / duration);
            float p = done ? 1 : (t - loop * duration) / duration;
            Apply(p);
            while (completedLoops < loop)
            {
                completedLoops++;
                Call(onStepComplete);
            }
            if (!done) return;
            isComplete = true;
            Call(onComplete);
            if (autoKill && sequence == null) KillTween(false);
        }

        internal void KillTween(bool complete)
        {
            if (complete && active && loops >= 0 && !isComplete) Goto(FullDuration);
            if (active) OnKilled();
            active = false;
        }

        internal virtual void Startup() { }
        internal virtual void OnKilled() { }
        internal abstract void Apply(float p);

        /// <summary>An error in a callback is logged, not thrown (DOTween's safe mode).</summary>
        internal static void Call(TweenCallback callback)
        {
            try { callback?.Invoke(); }
            catch (Exception e) { Debug.LogWarning("DOTween callback error: " + e); }
        }
    }

    public abstract class Tweener : Tween
    {
        internal abstract void SetFrom();
    }

    /// <summary>Tweens one value through a getter and a setter, from the value at its start.</summary>
    internal sealed class TweenerCore<T> : Tweener
    {
        readonly Func<T> m_Getter;
        readonly Action<T> m_Setter;
        readonly Func<T, T, float, T> m_Lerp;
        T m_Start, m_End;
        bool m_IsFrom;

        internal TweenerCore(object target, Func<T> getter, Action<T> setter, T endValue, float duration, Func<T, T, float, T> lerp)
        {
            this.target = target;
            this.duration = duration;
            easeOut = true;
            m_Getter = getter;
            m_Setter = setter;
            m_End = endValue;
            m_Lerp = lerp;
        }

        internal override void Startup()
        {
            if (!m_IsFrom) m_Start = m_Getter();
        }

        /// <summary>From(): jumps to the end value now and tweens back to the current one.</summary>
        internal override void SetFrom()
        {
            m_IsFrom = true;
            m_Start = m_End;
            m_End = m_Getter();
            m_Setter(m_Start);
        }

        internal override void Apply(float p) => m_Setter(m_Lerp(m_Start, m_End, easeOut ? p * (2 - p) : p));
    }

    /// <summary>Tweens played one after another on the sequence's time (no loops of the whole).</summary>
    public sealed class Sequence : Tween
    {
        readonly List<(float start, Tween tween)> m_Items = new List<(float, Tween)>();

        public Sequence Append(Tween t)
        {
            t.sequence = this;
            m_Items.Add((duration, t));
            duration += t.FullDuration;
            return this;
        }

        internal override void Apply(float p)
        {
            float time = p * duration;
            foreach (var (start, tween) in m_Items.ToArray())
            {
                if (time >= start && tween.active && !tween.isComplete && !tween.IsTargetDestroyed()) tween.Goto(p >= 1 ? tween.FullDuration : time - start);
            }
        }

        internal override void OnKilled()
        {
            foreach (var item in m_Items) item.tween.KillTween(false);
        }
    }
}
