// Stand-in for DOTween's shortcut extensions (DG.Tweening; package stand-in, not DOTween's code).
// Only the shortcuts the game calls; each reads its start value when its delay is over.
using UnityEngine;
using UnityEngine.UI;

namespace DG.Tweening
{
    public static class ShortcutExtensions
    {
        /// <summary>
        /// Like every shortcut here, this setter moves the value in a straight line with the
        /// progress, whereas DOTween itself eases tweens with OutQuad unless SetEase picks another
        /// curve, so the values in between differ from the real package while the start and end
        /// values match.
        /// </summary>
        public static Tweener DOFade(this CanvasGroup target, float endValue, float duration)
        {
            return new Tweener(target, duration, () =>
            {
                float from = target.alpha;
                return t => target.alpha = from + (endValue - from) * t;
            });
        }

        public static Tweener DOFade(this Image target, float endValue, float duration)
        {
            return new Tweener(target, duration, () =>
            {
                Color from = target.color;
                return t =>
                {
                    Color c = from;
                    c.a = from.a + (endValue - from.a) * t;
                    target.color = c;
                };
            });
        }

        public static Tweener DOColor(this Image target, Color endValue, float duration)
        {
            return new Tweener(target, duration, () =>
            {
                Color from = target.color;
                return t => target.color = Lerp(from, endValue, t);
            });
        }

        public static Tweener DOColor(this SpriteRenderer target, Color endValue, float duration)
        {
            return new Tweener(target, duration, () =>
            {
                Color from = target.color;
                return t => target.color = Lerp(from, endValue, t);
            });
        }

        public static Tweener DOScale(this Transform target, float endValue, float duration)
        {
            return new Tweener(target, duration, () =>
            {
                Vector3 from = target.localScale;
                Vector3 to = new Vector3(endValue, endValue, endValue);
                return t => target.localScale = from + (to - from) * t;
            });
        }

        public static Tweener DOMove(this Transform target, Vector3 endValue, float duration)
        {
            return new Tweener(target, duration, () =>
            {
                Vector3 from = target.position;
                return t => target.position = from + (endValue - from) * t;
            });
        }

        public static Tweener DOMoveY(this Transform target, float endValue, float duration)
        {
            return new Tweener(target, duration, () =>
            {
                float from = target.position.y;
                return t =>
                {
                    Vector3 p = target.position;
                    p.y = from + (endValue - from) * t;
                    target.position = p;
                };
            });
        }

        public static Tweener DOAnchorPos(this RectTransform target, Vector2 endValue, float duration)
        {
            return new Tweener(target, duration, () =>
            {
                Vector2 from = target.anchoredPosition;
                return t => target.anchoredPosition = from + (endValue - from) * t;
            });
        }

        /// <summary>
        /// The text turns into endValue from the left, one character at a time. Scrambling and
        /// rich text are not modelled: the rest shows the old text.
        /// </summary>
        public static Tweener DOText(this Text target, string endValue, float duration, bool richTextEnabled = true, ScrambleMode scrambleMode = ScrambleMode.None)
        {
            return new Tweener(target, duration, () =>
            {
                string from = target.text ?? "";
                return t =>
                {
                    int n = (int)(endValue.Length * t);
                    string rest = from.Length > n ? from.Substring(n) : "";
                    target.text = t >= 1f ? endValue : endValue.Substring(0, n) + rest;
                };
            });
        }

        private static Color Lerp(Color a, Color b, float t)
        {
            return new Color(a.r + (b.r - a.r) * t, a.g + (b.g - a.g) * t, a.b + (b.b - a.b) * t, a.a + (b.a - a.a) * t);
        }
    }
}
