// Stand-in for DOTween's shortcut extensions (DOTween, DG.Tweening): the DO... methods the game
// calls on Transform, SpriteRenderer and UI Image. Each tween's target is its receiver. Moves on
// one axis change only that axis, so they mix with other tweens on the same object.
using System;
using UnityEngine;
using UnityEngine.UI;

namespace DG.Tweening
{
    public static class ShortcutExtensions
    {
        private static readonly System.Random shakeRandom = new System.Random(0);

        #region Transform
        public static Tweener DOMove(this Transform target, Vector3 endValue, float duration, bool snapping = false)
        {
            return DOTween.Create(target, duration, () =>
            {
                Vector3 from = target.position;
                return p => target.position = Snap(Lerp(from, endValue, p), snapping);
            });
        }

        public static Tweener DOMoveX(this Transform target, float endValue, float duration, bool snapping = false)
        {
            return Float(target, () => target.position.x, f =>
            {
                Vector3 v = target.position;
                v.x = Snap(f, snapping);
                target.position = v;
            }, endValue, duration);
        }

        public static Tweener DOMoveY(this Transform target, float endValue, float duration, bool snapping = false)
        {
            return Float(target, () => target.position.y, f =>
            {
                Vector3 v = target.position;
                v.y = Snap(f, snapping);
                target.position = v;
            }, endValue, duration);
        }

        public static Tweener DOLocalMove(this Transform target, Vector3 endValue, float duration, bool snapping = false)
        {
            return DOTween.Create(target, duration, () =>
            {
                Vector3 from = target.localPosition;
                return p => target.localPosition = Snap(Lerp(from, endValue, p), snapping);
            });
        }

        public static Tweener DOLocalMoveY(this Transform target, float endValue, float duration, bool snapping = false)
        {
            return Float(target, () => target.localPosition.y, f =>
            {
                Vector3 v = target.localPosition;
                v.y = Snap(f, snapping);
                target.localPosition = v;
            }, endValue, duration);
        }

        public static Tweener DOScale(this Transform target, Vector3 endValue, float duration)
        {
            return DOTween.Create(target, duration, () =>
            {
                Vector3 from = target.localScale;
                return p => target.localScale = Lerp(from, endValue, p);
            });
        }

        public static Tweener DOScale(this Transform target, float endValue, float duration)
        {
            return target.DOScale(new Vector3(endValue, endValue, endValue), duration);
        }

        public static Tweener DOScaleY(this Transform target, float endValue, float duration)
        {
            return Float(target, () => target.localScale.y, f =>
            {
                Vector3 v = target.localScale;
                v.y = f;
                target.localScale = v;
            }, endValue, duration);
        }

        public static Tweener DORotate(this Transform target, Vector3 endValue, float duration, RotateMode mode = RotateMode.Fast)
        {
            return Rotate(target, () => target.eulerAngles, v => target.eulerAngles = v, endValue, duration, mode);
        }

        public static Tweener DOLocalRotate(this Transform target, Vector3 endValue, float duration, RotateMode mode = RotateMode.Fast)
        {
            return Rotate(target, () => target.localEulerAngles, v => target.localEulerAngles = v, endValue, duration, mode);
        }

        /// <summary>Shakes on x and y around the start position, fading out if asked; ends on the start.</summary>
        public static Tweener DOShakePosition(this Transform target, float duration, float strength = 1f, int vibrato = 10, float randomness = 90f, bool snapping = false, bool fadeOut = true)
        {
            return DOTween.Create(target, duration, () =>
            {
                Vector3 from = target.position;
                // The vibrato and randomness arguments are ignored here: each frame takes a new
                // direction at full strength (faded by progress if fadeOut), drawn from a
                // generator seeded with 0 so the shakes repeat run to run, whereas DOTween uses
                // vibrato as the number of shakes and randomness to limit how far each new
                // direction turns.
                return p =>
                {
                    if (p >= 1f)
                    {
                        target.position = from;
                        return;
                    }
                    float size = strength * (fadeOut ? 1f - p : 1f);
                    double angle = shakeRandom.NextDouble() * 2.0 * Math.PI;
                    var offset = new Vector3((float)Math.Cos(angle) * size, (float)Math.Sin(angle) * size, 0f);
                    target.position = Snap(from + offset, snapping);
                };
            }).SetEase(Ease.Linear);
        }

        /// <summary>Goes from the current position through the waypoints at even speed on straight
        /// segments (a CatmullRom path is drawn straight) and ends on the last one.</summary>
        public static Tweener DOPath(this Transform target, Vector3[] path, float duration, PathType pathType = PathType.Linear)
        {
            return DOTween.Create(target, duration, () =>
            {
                var points = new Vector3[path.Length + 1];
                points[0] = target.position;
                Array.Copy(path, 0, points, 1, path.Length);
                float total = 0f;
                for (int i = 1; i < points.Length; i++) total += Vector3.Distance(points[i - 1], points[i]);
                return p =>
                {
                    if (p >= 1f || total <= 0f)
                    {
                        target.position = p >= 1f ? points[points.Length - 1] : points[0];
                        return;
                    }
                    float left = total * p;
                    int i = 1;
                    for (; i < points.Length - 1; i++)
                    {
                        float length = Vector3.Distance(points[i - 1], points[i]);
                        if (left <= length) break;
                        left -= length;
                    }
                    float segment = Vector3.Distance(points[i - 1], points[i]);
                    target.position = segment <= 0f ? points[i] : Vector3.LerpUnclamped(points[i - 1], points[i], left / segment);
                };
            });
        }

        /// <summary>Kills the tweens whose target is this transform, without OnComplete.</summary>
        public static int DOKill(this Transform target)
        {
            // This DOKill has no complete flag; DOTween's DOKill(bool complete = false) can finish
            // the tweens on their end values and fire OnComplete when given true.
            return DOTween.KillTarget(target);
        }
        #endregion

        #region SpriteRenderer and Image
        public static Tweener DOColor(this SpriteRenderer target, Color endValue, float duration)
        {
            return DOTween.Create(target, duration, () =>
            {
                Color from = target.color;
                return p => target.color = Lerp(from, endValue, p);
            });
        }

        public static Tweener DOFade(this SpriteRenderer target, float endValue, float duration)
        {
            return Float(target, () => target.color.a, f =>
            {
                Color c = target.color;
                c.a = f;
                target.color = c;
            }, endValue, duration);
        }

        public static Tweener DOFillAmount(this Image target, float endValue, float duration)
        {
            return Float(target, () => target.fillAmount, f => target.fillAmount = f, endValue, duration);
        }
        #endregion

        /// <summary>Tweens one value of the target, read when the tween starts.</summary>
        private static Tweener Float(object target, Func<float> get, Action<float> set, float endValue, float duration)
        {
            return DOTween.Create(target, duration, () =>
            {
                float from = get();
                return p => set(DOTween.Lerp(from, endValue, p));
            });
        }

        private static Tweener Rotate(Transform target, Func<Vector3> get, Action<Vector3> set, Vector3 endValue, float duration, RotateMode mode)
        {
            return DOTween.Create(target, duration, () =>
            {
                // Unity reads angles back in [0, 360).
                Vector3 from = new Vector3(Wrap(get().x), Wrap(get().y), Wrap(get().z));
                Vector3 to = endValue;
                if (mode == RotateMode.LocalAxisAdd) to = from + endValue;
                if (mode == RotateMode.Fast)
                {
                    to = from + new Vector3(Shortest(from.x, endValue.x), Shortest(from.y, endValue.y), Shortest(from.z, endValue.z));
                }
                return p => set(Lerp(from, to, p));
            });
        }

        private static float Wrap(float angle)
        {
            angle %= 360f;
            return angle < 0f ? angle + 360f : angle;
        }

        private static float Shortest(float from, float to)
        {
            float delta = Wrap(to - from);
            return delta > 180f ? delta - 360f : delta;
        }

        private static Vector3 Lerp(Vector3 from, Vector3 to, float p)
        {
            return new Vector3(DOTween.Lerp(from.x, to.x, p), DOTween.Lerp(from.y, to.y, p), DOTween.Lerp(from.z, to.z, p));
        }

        private static Color Lerp(Color from, Color to, float p)
        {
            return new Color(DOTween.Lerp(from.r, to.r, p), DOTween.Lerp(from.g, to.g, p), DOTween.Lerp(from.b, to.b, p), DOTween.Lerp(from.a, to.a, p));
        }

        private static Vector3 Snap(Vector3 v, bool snapping)
        {
            return snapping ? new Vector3(Mathf.Round(v.x), Mathf.Round(v.y), Mathf.Round(v.z)) : v;
        }

        private static float Snap(float f, bool snapping)
        {
            return snapping ? Mathf.Round(f) : f;
        }
    }
}
