// Stand-in for DOTween (namespace DG.Tweening): float and Transform tweens advanced by the engine's frame loop.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace DG.Tweening
{
    /// <summary>
    /// A tween callback.
    /// </summary>
    public delegate void TweenCallback();

    /// <summary>
    /// Reads the tweened value.
    /// </summary>
    public delegate T DOGetter<out T>();

    /// <summary>
    /// Writes the tweened value.
    /// </summary>
    public delegate void DOSetter<in T>(T pNewValue);

    /// <summary>
    /// Easing curves; Unset means the default, OutQuad.
    /// </summary>
    public enum Ease
    {
        Unset,
        Linear,
        OutQuad,
        OutBack,
    }

    /// <summary>
    /// Base of the tweens: the callbacks.
    /// </summary>
    public abstract class Tween
    {
        /// <summary>
        /// Runs after every step.
        /// </summary>
        public TweenCallback onUpdate;

        /// <summary>
        /// Runs once the end value is reached.
        /// </summary>
        public TweenCallback onComplete;
    }

    /// <summary>
    /// Moves a value from where it is when the tween starts to an end value over a duration.
    /// </summary>
    public class Tweener : Tween
    {
        private const float Overshoot = 1.70158f;
        private readonly float duration;
        private readonly UnityEngine.Object target;
        private readonly Action begin;
        private readonly Action<float, bool> apply;
        private double elapsed;
        private bool started;
        private bool killed;
        private Ease ease = Ease.OutQuad;

        internal Tweener(float duration, UnityEngine.Object target, Action begin, Action<float, bool> apply)
        {
            this.duration = duration;
            this.target = target;
            this.begin = begin;
            this.apply = apply;
        }

        /// <summary>
        /// Sets the easing curve.
        /// </summary>
        public Tweener SetEase(Ease ease)
        {
            this.ease = ease == Ease.Unset ? Ease.OutQuad : ease;
            return this;
        }

        /// <summary>
        /// Stops the tween where it is, without onComplete.
        /// </summary>
        public void Kill()
        {
            killed = true;
        }

        /// <summary>
        /// One step; false once finished or killed.
        /// </summary>
        internal bool Advance(float deltaTime)
        {
            if (killed || (!ReferenceEquals(target, null) && target == null))
            {
                return false;
            }
            if (!started)
            {
                started = true;
                begin();
            }
            elapsed += deltaTime;
            bool done = elapsed >= duration - 1e-5;
            apply(done ? 1f : Evaluate((float)(elapsed / duration)), done);
            onUpdate?.Invoke();
            if (killed)
            {
                return false;
            }
            if (done)
            {
                killed = true;
                onComplete?.Invoke();
            }
            return !done;
        }

        private float Evaluate(float t)
        {
            switch (ease)
            {
                case Ease.Linear:
                    return t;
                case Ease.OutBack:
                    t -= 1;
                    return t * t * ((Overshoot + 1) * t + Overshoot) + 1;
                default:
                    return -t * (t - 2);
            }
        }
    }

    /// <summary>
    /// Creates tweens; the engine's frame loop advances them by deltaTime.
    /// </summary>
    public static class DOTween
    {
        private static readonly List<Tweener> tweens = new List<Tweener>();

        /// <summary>
        /// Tweens the value behind getter and setter to endValue.
        /// </summary>
        public static Tweener To(DOGetter<float> getter, DOSetter<float> setter, float endValue, float duration)
        {
            float from = 0;
            return Add(new Tweener(duration, null, () => from = getter(), (e, done) => setter(done ? endValue : from + (endValue - from) * e)));
        }

        internal static Tweener Add(Tweener tweener)
        {
            tweens.Add(tweener);
            return tweener;
        }

        internal static void Advance(float deltaTime)
        {
            foreach (Tweener t in tweens.ToList())
            {
                bool running = false;
                try
                {
                    running = t.Advance(deltaTime);
                }
                catch (Exception e)
                {
                    Debug.Log(e);
                }
                if (!running)
                {
                    tweens.Remove(t);
                }
            }
        }

        internal static void Clear()
        {
            tweens.Clear();
        }
    }

    /// <summary>
    /// Tweens of a Transform.
    /// </summary>
    public static class ShortcutExtensions
    {
        public static Tweener DOScale(this Transform target, Vector3 endValue, float duration)
        {
            Vector3 from = Vector3.zero;
            return DOTween.Add(new Tweener(duration, target, () => from = target.localScale, (e, done) => target.localScale = done ? endValue : Vector3.LerpUnclamped(from, endValue, e)));
        }

        public static Tweener DOLocalMove(this Transform target, Vector3 endValue, float duration)
        {
            Vector3 from = Vector3.zero;
            return DOTween.Add(new Tweener(duration, target, () => from = target.localPosition, (e, done) => target.localPosition = done ? endValue : Vector3.LerpUnclamped(from, endValue, e)));
        }
    }
}
