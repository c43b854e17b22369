// Stand-in for DOTween (not served): the DO... shortcuts that make tweens on Transform, RectTransform,
// SpriteRenderer, CanvasGroup and Image, and DOKill.
using UnityEngine;
using UnityEngine.UI;

namespace DG.Tweening
{
    public static class ShortcutExtensions
    {
        public static int DOKill(this Component target)
        {
            return TweenRunner.Kill(target);
        }

        public static Tweener DOMove(this Transform target, Vector3 endValue, float duration)
        {
            return new ValueTweener<Vector3>(target, () => target.position, v => target.position = v,
                TweenMath.Lerp, endValue, duration);
        }

        public static Tweener DOMoveX(this Transform target, float endValue, float duration)
        {
            return new ValueTweener<float>(target, () => target.position.x,
                x => target.position = new Vector3(x, target.position.y, target.position.z),
                TweenMath.Lerp, endValue, duration);
        }

        public static Tweener DOLocalMove(this Transform target, Vector3 endValue, float duration)
        {
            return new ValueTweener<Vector3>(target, () => target.localPosition, v => target.localPosition = v,
                TweenMath.Lerp, endValue, duration);
        }

        public static Tweener DOLocalMoveX(this Transform target, float endValue, float duration)
        {
            return new ValueTweener<float>(target, () => target.localPosition.x,
                x => target.localPosition = new Vector3(x, target.localPosition.y, target.localPosition.z),
                TweenMath.Lerp, endValue, duration);
        }

        public static Tweener DOLocalMoveY(this Transform target, float endValue, float duration)
        {
            return new ValueTweener<float>(target, () => target.localPosition.y,
                y => target.localPosition = new Vector3(target.localPosition.x, y, target.localPosition.z),
                TweenMath.Lerp, endValue, duration);
        }

        public static Tweener DOScale(this Transform target, Vector3 endValue, float duration)
        {
            return new ValueTweener<Vector3>(target, () => target.localScale, v => target.localScale = v,
                TweenMath.Lerp, endValue, duration);
        }

        // Fast takes the short way round to the given angles, FastBeyond360 goes all the way to them
        // (0 to 360 is a full turn), LocalAxisAdd turns by the given angles.
        public static Tweener DOLocalRotate(this Transform target, Vector3 endValue, float duration,
            RotateMode mode = RotateMode.Fast)
        {
            System.Func<Vector3, Vector3, Vector3> resolveEnd;
            if (mode == RotateMode.FastBeyond360)
            {
                resolveEnd = (start, end) => end;
            }
            else if (mode == RotateMode.LocalAxisAdd)
            {
                resolveEnd = (start, end) => new Vector3(start.x + end.x, start.y + end.y, start.z + end.z);
            }
            else
            {
                resolveEnd = (start, end) => new Vector3(start.x + TweenMath.DeltaAngle(start.x, end.x),
                    start.y + TweenMath.DeltaAngle(start.y, end.y), start.z + TweenMath.DeltaAngle(start.z, end.z));
            }
            // LocalAxisAdd here adds the Euler angles axis by axis, while DOTween turns the
            // rotation about the local axes, which can give a different result when more than one
            // axis turns. Every mode other than the two named above takes the Fast branch.
            return new ValueTweener<Vector3>(target, () => target.localEulerAngles, v => target.localEulerAngles = v,
                TweenMath.Lerp, endValue, duration, resolveEnd);
        }

        public static Tweener DOPath(this Transform target, Vector3[] path, float duration,
            PathType pathType = PathType.Linear, PathMode pathMode = PathMode.Full3D, int resolution = 10)
        {
            // pathMode is ignored in this stub; in DOTween it controls how the target is oriented
            // along the path.
            return new PathTweener(target, () => target.position, v => target.position = v, path, duration,
                pathType, resolution);
        }

        public static Tweener DOLocalPath(this Transform target, Vector3[] path, float duration,
            PathType pathType = PathType.Linear, PathMode pathMode = PathMode.Full3D, int resolution = 10)
        {
            return new PathTweener(target, () => target.localPosition, v => target.localPosition = v, path,
                duration, pathType, resolution);
        }
    }

    public static class ShortcutExtensions43
    {
        public static Tweener DOColor(this SpriteRenderer target, Color endValue, float duration)
        {
            return new ValueTweener<Color>(target, () => target.color, c => target.color = c,
                TweenMath.Lerp, endValue, duration);
        }

        public static Tweener DOFade(this SpriteRenderer target, float endValue, float duration)
        {
            return new ValueTweener<float>(target, () => target.color.a,
                a => target.color = TweenMath.WithAlpha(target.color, a), TweenMath.Lerp, endValue, duration);
        }
    }

    public static class ShortcutExtensions46
    {
        public static Tweener DOAnchorPosX(this RectTransform target, float endValue, float duration,
            bool snapping = false)
        {
            return new ValueTweener<float>(target, () => target.anchoredPosition.x,
                x => target.anchoredPosition = new Vector2(snapping ? (float)System.Math.Round(x) : x,
                    target.anchoredPosition.y),
                TweenMath.Lerp, endValue, duration);
        }

        public static Tweener DOFade(this CanvasGroup target, float endValue, float duration)
        {
            return new ValueTweener<float>(target, () => target.alpha, a => target.alpha = a,
                TweenMath.Lerp, endValue, duration);
        }

        public static Tweener DOFade(this Image target, float endValue, float duration)
        {
            return new ValueTweener<float>(target, () => target.color.a,
                a => target.color = TweenMath.WithAlpha(target.color, a), TweenMath.Lerp, endValue, duration);
        }
    }

    internal static class TweenMath
    {
        internal static float Lerp(float a, float b, float t)
        {
            return a + (b - a) * t;
        }

        internal static Vector3 Lerp(Vector3 a, Vector3 b, float t)
        {
            return new Vector3(Lerp(a.x, b.x, t), Lerp(a.y, b.y, t), Lerp(a.z, b.z, t));
        }

        internal static Color Lerp(Color a, Color b, float t)
        {
            return new Color(Lerp(a.r, b.r, t), Lerp(a.g, b.g, t), Lerp(a.b, b.b, t), Lerp(a.a, b.a, t));
        }

        internal static Color WithAlpha(Color c, float a)
        {
            return new Color(c.r, c.g, c.b, a);
        }

        // The signed shortest turn from one angle to another, in (-180, 180].
        internal static float DeltaAngle(float from, float to)
        {
            float d = (to - from) % 360f;
            if (d > 180f)
            {
                d -= 360f;
            }
            else if (d <= -180f)
            {
                d += 360f;
            }
            return d;
        }
    }
}
