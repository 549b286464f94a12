// Stand-in for DOTween's shortcuts (DG.Tweening.ShortcutExtensions): the DO* tweens of transforms and CanvasGroup.
using System;
using UnityEngine;

namespace DG.Tweening
{
    public static class ShortcutExtensions
    {
        /// <summary>
        /// Snapping is ignored here; in DOTween, true rounds the tweened values to whole numbers.
        /// </summary>
        public static Tweener DOMove(this Transform target, Vector3 endValue, float duration, bool snapping = false)
            => Vector(target, () => target.position, v => target.position = v, endValue, duration, Lerp);

        /// <summary>
        /// Snapping is ignored here too.
        /// </summary>
        public static Tweener DOLocalMoveY(this Transform target, float endValue, float duration, bool snapping = false)
            => Float(target, () => target.localPosition.y, y => { Vector3 v = target.localPosition; v.y = y; target.localPosition = v; }, endValue, duration);

        public static Tweener DOScale(this Transform target, Vector3 endValue, float duration)
            => Vector(target, () => target.localScale, v => target.localScale = v, endValue, duration, Lerp);

        public static Tweener DOScale(this Transform target, float endValue, float duration)
            => DOScale(target, new Vector3(endValue, endValue, endValue), duration);

        public static Tweener DOScaleX(this Transform target, float endValue, float duration)
            => Float(target, () => target.localScale.x, x => { Vector3 v = target.localScale; v.x = x; target.localScale = v; }, endValue, duration);

        public static Tweener DOScaleY(this Transform target, float endValue, float duration)
            => Float(target, () => target.localScale.y, y => { Vector3 v = target.localScale; v.y = y; target.localScale = v; }, endValue, duration);

        /// <summary>Euler angles, turning the whole difference (FastBeyond360, the mode the game uses).</summary>
        public static Tweener DORotate(this Transform target, Vector3 endValue, float duration, RotateMode mode)
            => Vector(target, () => target.eulerAngles, v => target.eulerAngles = v, endValue, duration, Lerp);

        public static Tweener DOLocalRotate(this Transform target, Vector3 endValue, float duration, RotateMode mode)
            => Vector(target, () => target.localEulerAngles, v => target.localEulerAngles = v, endValue, duration, Lerp);

        /// <summary>Swings the local z angle, fading, and ends where it started.</summary>
        public static Tweener DOShakeRotation(this Transform target, float duration, float strength = 90, int vibrato = 10, float randomness = 90, bool fadeOut = true)
        {
            // Randomness is ignored: the swing is a fixed sine on z with vibrato full cycles,
            // where DOTween's shake is random.
            Tweener t = Vector(target, () => target.localEulerAngles, v => target.localEulerAngles = v, Vector3.zero, duration,
                (a, b, p) => new Vector3(a.x, a.y, a.z + strength * (fadeOut ? 1 - p : 1) * (float)Math.Sin(p * vibrato * 2 * Math.PI)));
            t.easeOut = false;
            return t;
        }

        public static Tweener DOFade(this CanvasGroup target, float endValue, float duration)
            => Float(target, () => target.alpha, a => target.alpha = a, endValue, duration);

        static Tweener Float(object target, Func<float> getter, Action<float> setter, float endValue, float duration)
            => new TweenerCore<float>(target, getter, setter, endValue, duration, (a, b, p) => a + (b - a) * p);

        static Tweener Vector(object target, Func<Vector3> getter, Action<Vector3> setter, Vector3 endValue, float duration, Func<Vector3, Vector3, float, Vector3> lerp)
            => new TweenerCore<Vector3>(target, getter, setter, endValue, duration, lerp);

        static Vector3 Lerp(Vector3 a, Vector3 b, float p) => new Vector3(a.x + (b.x - a.x) * p, a.y + (b.y - a.y) * p, a.z + (b.z - a.z) * p);
    }
}
