// Replacement for DOTween: the shortcut methods that start a tween on a transform or a graphic.
using UnityEngine;
using UnityEngine.UI;

namespace DG.Tweening
{
    public static class ShortcutExtensions
    {
        /// <summary>Moves anchoredPosition to endValue.</summary>
        public static Tweener DOAnchorPos(this RectTransform target, Vector2 endValue, float duration)
        {
            return DOTween.Add(new Tweener(target, duration, () =>
            {
                Vector2 from = target.anchoredPosition;
                return t => target.anchoredPosition = Lerp(from, endValue, t);
            }));
        }

        /// <summary>Changes sizeDelta to endValue.</summary>
        public static Tweener DOSizeDelta(this RectTransform target, Vector2 endValue, float duration)
        {
            return DOTween.Add(new Tweener(target, duration, () =>
            {
                Vector2 from = target.sizeDelta;
                return t => target.sizeDelta = Lerp(from, endValue, t);
            }));
        }

        /// <summary>Changes localScale to endValue.</summary>
        public static Tweener DOScale(this Transform target, Vector3 endValue, float duration)
        {
            return DOTween.Add(new Tweener(target, duration, () =>
            {
                Vector3 from = target.localScale;
                return t => target.localScale = Lerp(from, endValue, t);
            }));
        }

        /// <summary>Turns localEulerAngles to endValue.</summary>
        public static Tweener DORotate(this Transform target, Vector3 endValue, float duration)
        {
            // This stub tweens localEulerAngles one component at a time, while DOTween's DORotate
            // turns the world rotation (transform.rotation) by the shortest way by default.
            return DOTween.Add(new Tweener(target, duration, () =>
            {
                Vector3 from = target.localEulerAngles;
                return t => target.localEulerAngles = Lerp(from, endValue, t);
            }));
        }

        /// <summary>Moves the world position to endValue.</summary>
        public static Tweener DOMove(this Transform target, Vector3 endValue, float duration)
        {
            return DOTween.Add(new Tweener(target, duration, () =>
            {
                Vector3 from = target.position;
                return t => target.position = Lerp(from, endValue, t);
            }));
        }

        /// <summary>Changes the color's alpha to endValue.</summary>
        public static Tweener DOFade(this Graphic target, float endValue, float duration)
        {
            return DOTween.Add(new Tweener(target, duration, () =>
            {
                float from = target.color.a;
                return t =>
                {
                    Color color = target.color;
                    color.a = t >= 1f ? endValue : from + (endValue - from) * t;
                    target.color = color;
                };
            }));
        }

        /// <summary>Stops this component's (or transform's) tweens without completing them.</summary>
        public static int DOKill(this Component target)
        {
            return DOTween.Kill(target);
        }

        /// <summary>
        /// The blend here is linear, while DOTween's shortcuts use its default ease, OutQuad,
        /// unless SetEase changes it.
        /// </summary>
        private static Vector2 Lerp(Vector2 from, Vector2 to, float t)
        {
            return t >= 1f ? to : new Vector2(from.x + (to.x - from.x) * t, from.y + (to.y - from.y) * t);
        }

        private static Vector3 Lerp(Vector3 from, Vector3 to, float t)
        {
            return t >= 1f ? to : new Vector3(from.x + (to.x - from.x) * t, from.y + (to.y - from.y) * t, from.z + (to.z - from.z) * t);
        }
    }
}
