// Stand-in for the DOTween tweening package (DG.Tweening): the DO... shortcuts on Transform, Material and the
// UI Image, Text and Slider, each a tween from the value at its start to the end value.
using System;
using UnityEngine;
using UnityEngine.UI;

namespace DG.Tweening
{
    public static class ShortcutExtensions
    {
        public static Tweener DOMove(this Transform target, Vector3 endValue, float duration, bool snapping = false)
        {
            return VectorTween(target, () => target.position, v => target.position = v, endValue, duration, snapping);
        }

        public static Tweener DOLocalMove(this Transform target, Vector3 endValue, float duration)
        {
            return VectorTween(target, () => target.localPosition, v => target.localPosition = v, endValue, duration, false);
        }

        public static Tweener DOLocalMoveX(this Transform target, float endValue, float duration)
        {
            return LocalMoveAxis(target, 0, endValue, duration);
        }

        public static Tweener DOLocalMoveY(this Transform target, float endValue, float duration)
        {
            return LocalMoveAxis(target, 1, endValue, duration);
        }

        public static Tweener DOLocalMoveZ(this Transform target, float endValue, float duration)
        {
            return LocalMoveAxis(target, 2, endValue, duration);
        }

        public static Tweener DOScale(this Transform target, Vector3 endValue, float duration)
        {
            return VectorTween(target, () => target.localScale, v => target.localScale = v, endValue, duration, false);
        }

        public static Tweener DORotate(this Transform target, Vector3 endValue, float duration, RotateMode mode = RotateMode.Fast)
        {
            return RotateTween(target, () => target.eulerAngles, v => target.eulerAngles = v, endValue, duration, mode);
        }

        public static Tweener DOLocalRotate(this Transform target, Vector3 endValue, float duration, RotateMode mode = RotateMode.Fast)
        {
            return RotateTween(target, () => target.localEulerAngles, v => target.localEulerAngles = v, endValue, duration, mode);
        }

        // Shakes the local position around its start through vibrato offsets that fade out, then returns to it.
        public static Tweener DOShakePosition(this Transform target, float duration, Vector3 strength, int vibrato, float randomness, bool snapping)
        {
            Vector3 from = Vector3.zero;
            Vector3[] keys = null;
            return DOTween.Create(target, duration, () =>
            {
                from = target.localPosition;
                // In DOTween, randomness (0..180) turns the direction of each shake. Here it only
                // scales each axis by a random factor between 1 - 2r and 1, where r is randomness
                // / 180.
                keys = ShakeKeys(strength, Math.Max(1, vibrato), randomness);
            },
            p => target.localPosition = Snap(from + Sample(keys, p), snapping),
            () => target.localPosition = from).SetEase(Ease.Linear);
        }

        public static Tweener DOColor(this Material target, Color endValue, float duration)
        {
            Color from = endValue;
            return DOTween.Create(target, duration, () => from = target.color,
                p => target.color = new Color(from.r + (endValue.r - from.r) * p, from.g + (endValue.g - from.g) * p,
                    from.b + (endValue.b - from.b) * p, from.a + (endValue.a - from.a) * p),
                () => target.color = endValue);
        }

        // Tweens the alpha of the image's colour.
        public static Tweener DOFade(this Image target, float endValue, float duration)
        {
            return FloatTween(target, () => target.color.a, a =>
            {
                Color c = target.color;
                c.a = a;
                target.color = c;
            }, endValue, duration, false);
        }

        public static Tweener DOFillAmount(this Image target, float endValue, float duration)
        {
            return FloatTween(target, () => target.fillAmount, v => target.fillAmount = v, endValue, duration, false);
        }

        public static Tweener DOValue(this Slider target, float endValue, float duration, bool snapping)
        {
            return FloatTween(target, () => target.value, v => target.value = v, endValue, duration, snapping);
        }

        // Grows the text from empty to endValue, one more character as the tween goes on.
        public static Tweener DOText(this Text target, string endValue, float duration)
        {
            // DOTween's DOText replaces the text the target holds at the start with the new one
            // character by character. This stub drops that starting text, so each frame shows only
            // a prefix of endValue: 10 characters at p 0.55 show the first 5. It also has no
            // rich-text or scramble options.
            string text = endValue ?? "";
            return DOTween.Create(target, duration, () => { },
                p => target.text = text.Substring(0, Math.Min(text.Length, Math.Max(0, (int)(text.Length * p)))),
                () => target.text = text);
        }

        // Tweens one axis of the local position (0 x, 1 y, 2 z) and leaves the others as they are.
        static Tweener LocalMoveAxis(Transform target, int axis, float endValue, float duration)
        {
            return FloatTween(target, () => target.localPosition[axis], a =>
            {
                Vector3 v = target.localPosition;
                v[axis] = a;
                target.localPosition = v;
            }, endValue, duration, false);
        }

        static Tweener FloatTween(object target, DOGetter<float> get, DOSetter<float> set, float end, float duration, bool snapping)
        {
            float from = 0f;
            return DOTween.Create(target, duration, () => from = get(),
                p => set(Snap(from + (end - from) * p, snapping)), () => set(Snap(end, snapping)));
        }

        static Tweener VectorTween(object target, DOGetter<Vector3> get, DOSetter<Vector3> set, Vector3 end, float duration, bool snapping)
        {
            Vector3 from = Vector3.zero;
            return DOTween.Create(target, duration, () => from = get(),
                p => set(Snap(from + (end - from) * p, snapping)), () => set(Snap(end, snapping)));
        }

        // Euler angles from the current ones; at the end exactly the given angles.
        static Tweener RotateTween(object target, DOGetter<Vector3> get, DOSetter<Vector3> set, Vector3 end, float duration, RotateMode mode)
        {
            Vector3 from = Vector3.zero;
            Vector3 delta = Vector3.zero;
            return DOTween.Create(target, duration, () =>
            {
                from = get();
                delta = end - from;
                if (mode == RotateMode.Fast)
                {
                    delta = new Vector3(ShortAngle(delta.x), ShortAngle(delta.y), ShortAngle(delta.z));
                }
            },
            p => set(from + delta * p), () => set(end));
        }

        // Wraps an angle difference into -180..180.
        static float ShortAngle(float a)
        {
            a %= 360f;
            if (a > 180f)
            {
                a -= 360f;
            }
            else if (a < -180f)
            {
                a += 360f;
            }
            return a;
        }

        // Offsets: zero, then count shakes alternating in sign and fading out, then zero again.
        static Vector3[] ShakeKeys(Vector3 strength, int count, float randomness)
        {
            float r = Math.Min(1f, Math.Max(0f, randomness / 180f));
            Vector3[] keys = new Vector3[count + 2];
            for (int i = 1; i <= count; i++)
            {
                float amount = (i % 2 == 1 ? 1f : -1f) * (1f - (i - 1) / (float)count);
                keys[i] = new Vector3(strength.x * amount * Jitter(r), strength.y * amount * Jitter(r), strength.z * amount * Jitter(r));
            }
            return keys;
        }

        static float Jitter(float r)
        {
            return 1f - r + r * UnityEngine.Random.Range(-1f, 1f);
        }

        static Vector3 Sample(Vector3[] keys, float p)
        {
            int segments = keys.Length - 1;
            float x = Math.Min(1f, Math.Max(0f, p)) * segments;
            int i = Math.Min((int)x, segments - 1);
            return keys[i] + (keys[i + 1] - keys[i]) * (x - i);
        }

        static float Snap(float v, bool snapping)
        {
            return snapping ? (float)Math.Round(v) : v;
        }

        static Vector3 Snap(Vector3 v, bool snapping)
        {
            return snapping ? new Vector3(Snap(v.x, true), Snap(v.y, true), Snap(v.z, true)) : v;
        }
    }
}
