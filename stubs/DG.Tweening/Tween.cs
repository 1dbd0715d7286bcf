// Stand-in for the DOTween tweening package (DG.Tweening): the tween itself, its eases, and the chained
// settings (SetEase, SetDelay, SetLoops, SetUpdate, OnUpdate, OnComplete) and WaitForCompletion.
using System;
using System.Collections;
using UnityEngine;

namespace DG.Tweening
{
    public delegate void TweenCallback();
    public delegate T DOGetter<out T>();
    public delegate void DOSetter<in T>(T pNewValue);

    public enum Ease
    {
        Linear,
        OutQuad,
        OutBounce
    }

    public enum RotateMode
    {
        // Each euler axis turns the short way (difference wrapped into -180..180).
        Fast,
        // Each euler axis turns by the plain difference, past 360 if need be.
        FastBeyond360
    }

    // A tween stepped by the hidden driver: waits its delay, captures its start value, then eases to the end.
    public abstract class Tween
    {
        internal Ease ease = Ease.OutQuad;
        internal float delay;
        internal int loops = 1;
        internal bool isIndependentUpdate;
        internal TweenCallback onUpdate;
        internal TweenCallback onComplete;
        internal DOTweenComponent driver;
        internal bool complete;
        internal bool killed;

        readonly UnityEngine.Object target;
        readonly bool hasTarget;
        readonly float duration;
        readonly Action startup;
        readonly Action<float> apply;
        readonly Action applyEnd;
        float delayElapsed;
        float elapsed;
        int loopsDone;
        bool started;

        internal Tween(object target, float duration, Action startup, Action<float> apply, Action applyEnd)
        {
            this.target = target as UnityEngine.Object;
            hasTarget = !ReferenceEquals(this.target, null);
            this.duration = duration;
            this.startup = startup;
            this.apply = apply;
            this.applyEnd = applyEnd;
        }

        // Alive: neither complete nor killed, and its driver not destroyed.
        internal bool IsActive
        {
            get { return !complete && !killed && driver != null; }
        }

        // One frame's step of dt seconds; a destroyed target drops the tween without callbacks.
        internal void Step(float dt)
        {
            if (complete || killed)
            {
                return;
            }
            if (hasTarget && target == null)
            {
                killed = true;
                return;
            }
            if (!started)
            {
                delayElapsed += dt;
                if (delayElapsed < delay)
                {
                    return;
                }
                dt = delayElapsed - delay;
                started = true;
                startup();
            }
            elapsed += dt;
            bool done;
            if (duration <= 0f)
            {
                elapsed = 0f;
                done = loops >= 0;
            }
            else
            {
                // A hair of tolerance, so float sums of frame times end on the expected frame.
                float end = duration - 1e-5f;
                while (elapsed >= end && (loops < 0 || loopsDone < loops - 1))
                {
                    elapsed = Math.Max(0f, elapsed - duration);
                    loopsDone++;
                }
                done = elapsed >= end;
            }
            if (done || duration <= 0f)
            {
                applyEnd();
            }
            else
            {
                apply(Evaluate(ease, elapsed / duration));
            }
            complete = done;
            Call(onUpdate);
            if (done)
            {
                Call(onComplete);
            }
        }

        static void Call(TweenCallback callback)
        {
            if (callback == null)
            {
                return;
            }
            try
            {
                callback();
            }
            catch (Exception e)
            {
                Debug.LogException(e);
            }
        }

        internal static float Evaluate(Ease ease, float t)
        {
            switch (ease)
            {
                case Ease.Linear:
                    return t;
                case Ease.OutBounce:
                    if (t < 1f / 2.75f)
                    {
                        return 7.5625f * t * t;
                    }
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
                    return t * (2f - t);
            }
        }
    }

    public sealed class Tweener : Tween
    {
        internal Tweener(object target, float duration, Action startup, Action<float> apply, Action applyEnd)
            : base(target, duration, startup, apply, applyEnd)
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

        public static T SetDelay<T>(this T t, float delay) where T : Tween
        {
            t.delay = delay;
            return t;
        }

        // Number of cycles, each restarting from the start value; -1 repeats forever (no OnComplete).
        public static T SetLoops<T>(this T t, int loops) where T : Tween
        {
            t.loops = loops < 0 ? -1 : Math.Max(1, loops);
            return t;
        }

        // true: steps in unscaled time, so it runs while timeScale is 0.
        public static T SetUpdate<T>(this T t, bool isIndependentUpdate) where T : Tween
        {
            t.isIndependentUpdate = isIndependentUpdate;
            return t;
        }

        public static T OnUpdate<T>(this T t, TweenCallback action) where T : Tween
        {
            t.onUpdate = action;
            return t;
        }

        public static T OnComplete<T>(this T t, TweenCallback action) where T : Tween
        {
            t.onComplete = action;
            return t;
        }
    }

    public static class TweenExtensions
    {
        // A coroutine on the driver that ends once the tween is complete or killed.
        public static YieldInstruction WaitForCompletion(this Tween t)
        {
            return DOTweenComponent.Instance.StartCoroutine(WaitFor(t));
        }

        static IEnumerator WaitFor(Tween t)
        {
            while (t.IsActive)
            {
                yield return null;
            }
        }
    }
}
