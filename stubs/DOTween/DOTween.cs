// Stand-in for DOTween's engine (DOTween, DG.Tweening): DOTween.To, Tween, Tweener, TweenCallback
// and the chained settings (SetEase, SetLoops, SetDelay, OnStart, OnComplete). UnityHost drives it
// with DOTween.Step once a frame on scaled time. A tween counts the time of the frames after the
// one it was made in (as Invoke does), reads its start values when its delay is over, ends exactly
// on its end value and then calls OnComplete once. A tween whose target was destroyed dies silently.
using System;
using System.Collections.Generic;
using DG.Tweening.Core;
using UnityEngine;

namespace DG.Tweening
{
    public delegate void TweenCallback();

    public static class DOTween
    {
        private const double Epsilon = 1e-5;
        private static readonly List<Tween> tweens = new List<Tween>();

        /// <summary>
        /// This stub returns a plain Tweener, whereas DOTween returns TweenerCore&lt;float, float,
        /// FloatOptions&gt;, so code that relies on that result type does not build against this
        /// stub.
        /// </summary>
        public static Tweener To(DOGetter<float> getter, DOSetter<float> setter, float endValue, float duration)
        {
            return Create(null, duration, () =>
            {
                float from = getter();
                return p => setter(Lerp(from, endValue, p));
            });
        }

        /// <summary>Makes a running tween; begin reads the start values and returns what to do at an eased position.</summary>
        internal static Tweener Create(object target, float duration, Func<Action<float>> begin)
        {
            var tween = new Tweener(target, duration, begin, Time.frameCount);
            tweens.Add(tween);
            return tween;
        }

        internal static int KillTarget(object target)
        {
            var found = tweens.FindAll(t => ReferenceEquals(t.target, target));
            foreach (var tween in found) tween.Kill();
            return found.Count;
        }

        internal static void Remove(Tween tween)
        {
            tweens.Remove(tween);
        }

        /// <summary>Called by UnityHost.Frame with the frame's scaled delta time.</summary>
        internal static void Step(float deltaTime)
        {
            foreach (var tween in tweens.ToArray())
            {
                if (tween.active && tween.createdFrame < Time.frameCount) Advance(tween, deltaTime);
            }
        }

        /// <summary>Called by UnityHost.Reset: drops every tween without callbacks.</summary>
        internal static void Clear()
        {
            foreach (var tween in tweens) tween.active = false;
            tweens.Clear();
        }

        private static void Advance(Tween tween, float deltaTime)
        {
            if (tween.target is UnityEngine.Object o && o == null)
            {
                tween.Kill();
                return;
            }
            tween.elapsed += deltaTime;
            if (!tween.started)
            {
                if (tween.elapsed + Epsilon < tween.delay) return;
                tween.started = true;
                try
                {
                    tween.update = tween.begin();
                }
                catch (Exception e)
                {
                    Debug.LogException(e);
                    tween.Kill();
                    return;
                }
                Call(tween.onStart);
                if (!tween.active) return;
            }

            double time = tween.elapsed - tween.delay;
            bool done = tween.loops > 0 && time + Epsilon >= (double)tween.duration * tween.loops;
            int loop = 0;
            double t = 1.0;
            if (done)
            {
                loop = tween.loops - 1;
            }
            else if (tween.duration > 0f)
            {
                loop = (int)Math.Floor(time / tween.duration);
                t = time / tween.duration - loop;
            }
            if (tween.loopType == LoopType.Yoyo && loop % 2 == 1) t = 1.0 - t;
            try
            {
                tween.update(Evaluate(tween.ease, (float)t, tween.overshoot));
            }
            catch (Exception e)
            {
                Debug.LogException(e);
                tween.Kill();
                return;
            }
            if (done)
            {
                tween.Kill();
                Call(tween.onComplete);
            }
        }

        private static void Call(TweenCallback callback)
        {
            if (callback == null) return;
            try
            {
                callback();
            }
            catch (Exception e)
            {
                Debug.LogException(e);
            }
        }

        /// <summary>Penner's easing equations; exactly 0 at t = 0 and 1 at t = 1.</summary>
        private static float Evaluate(Ease ease, float t, float s)
        {
            if (t <= 0f) return 0f;
            if (t >= 1f) return 1f;
            switch (ease)
            {
                case Ease.Linear:
                    return t;
                case Ease.OutBack:
                    t -= 1f;
                    return t * t * ((s + 1f) * t + s) + 1f;
                case Ease.InOutBack:
                    s *= 1.525f;
                    t *= 2f;
                    if (t < 1f) return 0.5f * (t * t * ((s + 1f) * t - s));
                    t -= 2f;
                    return 0.5f * (t * t * ((s + 1f) * t + s) + 2f);
                case Ease.OutBounce:
                    if (t < 1f / 2.75f) return 7.5625f * t * t;
                    if (t < 2f / 2.75f)
                    {
                        t -= 1.5f / 2.75f;
                        return 7.5625f * t * t + 0.75f;
                    }
                    if (t < 2.5f / 2.75f)
                    {
                        t -= 2.25f / 2.75f;
                        return 7.5625f * t * t + 0.9375f;
                    }
                    t -= 2.625f / 2.75f;
                    return 7.5625f * t * t + 0.984375f;
                default:
                    return -t * (t - 2f);
            }
        }

        internal static float Lerp(float from, float to, float p)
        {
            return p == 1f ? to : from + (to - from) * p;
        }
    }

    public abstract class Tween
    {
        internal readonly object target;
        internal readonly float duration;
        internal readonly Func<Action<float>> begin;
        internal readonly int createdFrame;
        internal Action<float> update;
        internal Ease ease = Ease.OutQuad;
        internal float overshoot = 1.70158f;
        internal int loops = 1;
        internal LoopType loopType;
        internal float delay;
        internal TweenCallback onStart;
        internal TweenCallback onComplete;
        internal double elapsed;
        internal bool started;
        internal bool active = true;

        internal Tween(object target, float duration, Func<Action<float>> begin, int createdFrame)
        {
            this.target = target;
            this.duration = duration;
            this.begin = begin;
            this.createdFrame = createdFrame;
        }

        /// <summary>Stops the tween where it is, without OnComplete.</summary>
        public void Kill()
        {
            // This Kill takes no argument, so a tween can only be stopped where it is; DOTween's
            // Kill(bool complete = false) can instead jump to the end value and fire OnComplete
            // when given true.
            active = false;
            DOTween.Remove(this);
        }
    }

    public class Tweener : Tween
    {
        internal Tweener(object target, float duration, Func<Action<float>> begin, int createdFrame)
            : base(target, duration, begin, createdFrame)
        {
        }
    }

    public static class TweenSettingsExtensions
    {
        public static T SetEase<T>(this T t, Ease ease) where T : Tween
        {
            t.ease = ease;
            return t;
        }

        /// <summary>For the Back eases amplitude is the overshoot; period is for eases not used here.</summary>
        public static T SetEase<T>(this T t, Ease ease, float amplitude, float period) where T : Tween
        {
            t.ease = ease;
            t.overshoot = amplitude;
            return t;
        }

        /// <summary>loops -1 repeats forever (and never completes).</summary>
        public static T SetLoops<T>(this T t, int loops, LoopType loopType = LoopType.Restart) where T : Tween
        {
            t.loops = loops < 0 ? -1 : Math.Max(loops, 1);
            t.loopType = loopType;
            return t;
        }

        public static T SetDelay<T>(this T t, float delay) where T : Tween
        {
            t.delay = delay;
            return t;
        }

        public static T OnStart<T>(this T t, TweenCallback action) where T : Tween
        {
            t.onStart = action;
            return t;
        }

        public static T OnComplete<T>(this T t, TweenCallback action) where T : Tween
        {
            t.onComplete = action;
            return t;
        }
    }
}
