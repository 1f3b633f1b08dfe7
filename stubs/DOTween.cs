// Stand-in for DOTween (DG.Tweening): tweens move their value over scaled time each frame, as the
// host runs frames, and call OnComplete at the end.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

namespace DG.Tweening
{
    public delegate void TweenCallback();

    public class Tween
    {
        internal object target;
        internal TweenCallback onComplete;
        internal float duration;
        internal float elapsed;
        internal bool alive = true;
        internal Action<float> apply;

        public void Kill(bool complete = false)
        {
            if (!alive)
            {
                return;
            }
            alive = false;
            if (complete)
            {
                apply(1);
                Complete();
            }
        }

        internal void Step(float deltaTime)
        {
            if (target is UnityEngine.Object o && o == null)
            {
                alive = false;
                return;
            }
            elapsed += deltaTime;
            // The step is linear in time: halfway through the duration the value is halfway from
            // start to end. DOTween's default ease is OutQuad, which moves faster at the start and
            // slower near the end.
            float t = duration <= 0 ? 1 : Math.Min(1, elapsed / duration);
            apply(t);
            if (t >= 1)
            {
                alive = false;
                Complete();
            }
        }

        // As DOTween's safe mode, an error in a callback is logged and the other tweens go on.
        void Complete()
        {
            try
            {
                onComplete?.Invoke();
            }
            catch (Exception e)
            {
                Debug.LogError(e);
            }
        }
    }

    public class Tweener : Tween
    {
        internal Action<object> setStart;

        public Tweener ChangeStartValue(object newStartValue)
        {
            setStart(newStartValue);
            return this;
        }
    }

    public static class DOTween
    {
        static readonly List<Tween> tweens = new List<Tween>();

        internal static Tweener To<T>(object target, Func<T> getter, Action<T> setter, T end, float duration, Func<T, T, float, T> lerp)
        {
            T start = default;
            bool started = false;
            var tween = new Tweener { target = target, duration = duration };
            tween.setStart = v =>
            {
                start = (T)v;
                started = true;
            };
            tween.apply = t =>
            {
                if (!started)
                {
                    start = getter();
                    started = true;
                }
                setter(lerp(start, end, t));
            };
            tweens.Add(tween);
            return tween;
        }

        internal static void Step(float deltaTime)
        {
            foreach (Tween t in tweens.ToList())
            {
                if (t.alive)
                {
                    t.Step(deltaTime);
                }
            }
            tweens.RemoveAll(t => !t.alive);
        }

        internal static void Kill(object target)
        {
            foreach (Tween t in tweens.Where(t => t.target == target))
            {
                t.alive = false;
            }
        }

        internal static void Clear()
        {
            tweens.Clear();
        }
    }

    public static class TweenExtensions
    {
        static float Lerp(float a, float b, float t)
        {
            return a + (b - a) * t;
        }

        static Vector3 Lerp(Vector3 a, Vector3 b, float t)
        {
            return a + (b - a) * t;
        }

        static Color Lerp(Color a, Color b, float t)
        {
            return new Color(Lerp(a.r, b.r, t), Lerp(a.g, b.g, t), Lerp(a.b, b.b, t), Lerp(a.a, b.a, t));
        }

        public static T OnComplete<T>(this T t, TweenCallback action) where T : Tween
        {
            t.onComplete = action;
            return t;
        }

        public static Tweener DOFade(this CanvasGroup target, float endValue, float duration)
        {
            return DOTween.To(target, () => target.alpha, v => target.alpha = v, endValue, duration, Lerp);
        }

        public static Tweener DOFade(this AudioSource target, float endValue, float duration)
        {
            return DOTween.To(target, () => target.volume, v => target.volume = v, endValue, duration, Lerp);
        }

        public static Tweener DOColor(this Graphic target, Color endValue, float duration)
        {
            return DOTween.To(target, () => target.color, v => target.color = v, endValue, duration, Lerp);
        }

        public static Tweener DOScale(this Transform target, float endValue, float duration)
        {
            return DOTween.To(target, () => target.localScale, v => target.localScale = v, Vector3.one * endValue, duration, Lerp);
        }

        /// <summary>
        /// The snapping argument is ignored here, as in DOLocalMove below. DOTween rounds the moved
        /// values to whole numbers when it is true.
        /// </summary>
        public static Tweener DOMove(this Transform target, Vector3 endValue, float duration, bool snapping = false)
        {
            return DOTween.To(target, () => target.position, v => target.position = v, endValue, duration, Lerp);
        }

        public static Tweener DOLocalMove(this Transform target, Vector3 endValue, float duration, bool snapping = false)
        {
            return DOTween.To(target, () => target.localPosition, v => target.localPosition = v, endValue, duration, Lerp);
        }

        public static Tweener DOValue(this Slider target, float endValue, float duration)
        {
            return DOTween.To(target, () => target.value, v => target.value = v, endValue, duration, Lerp);
        }

        public static void DOKill(this Component target, bool complete = false)
        {
            // The complete argument is ignored here, so the target's tweens stop where they are
            // and their OnComplete is never called. With complete true, DOTween first moves them
            // to their end values and calls it.
            DOTween.Kill(target);
        }
    }
}
