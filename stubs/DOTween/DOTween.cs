// Stand-in for DOTween's entry point (DG.Tweening.DOTween): the tween list, stepped by the engine's frame loop.
using System.Collections.Generic;

namespace DG.Tweening
{
    public delegate void TweenCallback();

    public enum RotateMode { FastBeyond360 }

    public static class DOTween
    {
        static readonly List<Tween> s_Tweens = new List<Tween>();

        internal static void Add(Tween tween) => s_Tweens.Add(tween);

        public static Sequence Sequence() => new Sequence();

        /// <summary>
        /// Advances every playing tween no sequence owns (independent ones on unscaled time); the engine
        /// calls it once a frame. Tweens whose target was destroyed are killed.
        /// </summary>
        public static void Step(float dt, float unscaledDt)
        {
            foreach (Tween tween in s_Tweens.ToArray())
            {
                if (!tween.active || tween.sequence != null) continue;
                if (tween.IsTargetDestroyed()) tween.KillTween(false);
                else tween.Advance(tween.isIndependentUpdate ? unscaledDt : dt);
            }
            s_Tweens.RemoveAll(t => !t.active || t.sequence != null);
        }

        /// <summary>Kills every tween; the engine calls it on restart.</summary>
        public static void KillAll(bool complete = false)
        {
            foreach (Tween tween in s_Tweens.ToArray()) if (tween.sequence == null) tween.KillTween(complete);
            s_Tweens.Clear();
        }
    }
}
