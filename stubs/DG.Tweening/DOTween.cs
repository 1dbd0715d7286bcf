// Stand-in for the DOTween tweening package (DG.Tweening): DOTween.To and the hidden DontDestroyOnLoad
// behaviour whose Update steps every tween each frame.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening
{
    public static class DOTween
    {
        public static Tweener To(DOGetter<float> getter, DOSetter<float> setter, float endValue, float duration)
        {
            float from = 0f;
            return Create(null, duration, () => from = getter(),
                p => setter(from + (endValue - from) * p), () => setter(endValue));
        }

        public static Tweener To(DOGetter<int> getter, DOSetter<int> setter, int endValue, float duration)
        {
            int from = 0;
            return Create(null, duration, () => from = getter(),
                p => setter((int)Math.Round(from + (endValue - from) * (double)p, MidpointRounding.AwayFromZero)),
                () => setter(endValue));
        }

        // Registers a tween with the driver; it starts on the driver's next step.
        internal static Tweener Create(object target, float duration, Action startup, Action<float> apply, Action applyEnd)
        {
            Tweener t = new Tweener(target, duration, startup, apply, applyEnd);
            DOTweenComponent driver = DOTweenComponent.Instance;
            t.driver = driver;
            driver.tweens.Add(t);
            return t;
        }
    }

    // The hidden driver; made on first use and again if it was destroyed (its tweens go with it).
    internal sealed class DOTweenComponent : MonoBehaviour
    {
        static DOTweenComponent instance;
        internal readonly List<Tween> tweens = new List<Tween>();

        internal static DOTweenComponent Instance
        {
            get
            {
                if (instance == null)
                {
                    GameObject go = new GameObject("[DOTween]");
                    DontDestroyOnLoad(go);
                    instance = go.AddComponent<DOTweenComponent>();
                }
                return instance;
            }
        }

        void Update()
        {
            // Tweens made during this step (in callbacks) start on the next one.
            int count = tweens.Count;
            for (int i = 0; i < count; i++)
            {
                Tween t = tweens[i];
                try
                {
                    t.Step(t.isIndependentUpdate ? Time.unscaledDeltaTime : Time.deltaTime);
                }
                catch (Exception e)
                {
                    t.killed = true;
                    Debug.LogException(e);
                }
            }
            tweens.RemoveAll(t => t.complete || t.killed);
        }
    }
}
