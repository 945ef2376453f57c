// Stand-in for DOTween (the shortcut tweens on transforms and graphics): only the members this project calls.
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace DG.Tweening
{
    public static class ShortcutExtensions
    {
        public static Tweener DOMove(this Transform target, Vector3 endValue, float duration)
        {
            return DOTween.To(() => target.position, v => target.position = v, endValue, duration).SetTarget(target);
        }

        public static Tweener DOMoveX(this Transform target, float endValue, float duration)
        {
            return DOTween.To(() => target.position.x, x => { Vector3 p = target.position; p.x = x; target.position = p; }, endValue, duration).SetTarget(target);
        }

        public static Tweener DOMoveY(this Transform target, float endValue, float duration)
        {
            return DOTween.To(() => target.position.y, y => { Vector3 p = target.position; p.y = y; target.position = p; }, endValue, duration).SetTarget(target);
        }

        public static Tweener DOLocalMoveX(this Transform target, float endValue, float duration)
        {
            return DOTween.To(() => target.localPosition.x, x => { Vector3 p = target.localPosition; p.x = x; target.localPosition = p; }, endValue, duration).SetTarget(target);
        }

        public static Tweener DOLocalMoveY(this Transform target, float endValue, float duration)
        {
            return DOTween.To(() => target.localPosition.y, y => { Vector3 p = target.localPosition; p.y = y; target.localPosition = p; }, endValue, duration).SetTarget(target);
        }

        /// <summary>
        /// Lerps each Euler angle on its own from the current value to the end value, with no wrap
        /// to the shorter turn, unlike DOTween's default RotateMode.Fast, which takes the shortest
        /// way round.
        /// </summary>
        public static Tweener DORotate(this Transform target, Vector3 endValue, float duration)
        {
            return DOTween.To(() => target.eulerAngles, v => target.eulerAngles = v, endValue, duration).SetTarget(target);
        }

        public static Tweener DOScaleY(this Transform target, float endValue, float duration)
        {
            return DOTween.To(() => target.localScale.y, y => { Vector3 s = target.localScale; s.y = y; target.localScale = s; }, endValue, duration).SetTarget(target);
        }

        /// Moves along straight lines from the current local position through the points, at even speed
        /// (the path type, mode and resolution change nothing here).
        public static Tweener DOLocalPath(this Transform target, Vector3[] path, float duration, PathType pathType, PathMode pathMode, int resolution)
        {
            List<Vector3> points = new List<Vector3> { target.localPosition };
            points.AddRange(path);
            float[] at = new float[points.Count];
            for (int i = 1; i < points.Count; i++)
            {
                at[i] = at[i - 1] + (points[i] - points[i - 1]).magnitude;
            }
            float total = at[at.Length - 1];
            return DOTween.To(() => 0f, f =>
            {
                if (at.Length < 2) return;
                float d = f * total;
                int i = 1;
                while (i < at.Length - 1 && at[i] < d) i++;
                float len = at[i] - at[i - 1];
                target.localPosition = len > 0 ? points[i - 1] + (points[i] - points[i - 1]) * ((d - at[i - 1]) / len) : points[i];
            }, 1f, duration).SetTarget(target);
        }

        public static Tweener DOFade(this Graphic target, float endValue, float duration)
        {
            return DOTween.To(() => target.color.a, a => { Color c = target.color; c.a = a; target.color = c; }, endValue, duration).SetTarget(target);
        }
    }
}
