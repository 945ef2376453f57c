// Stand-in for DOTween (the DOTween entry class and its tween runner): only the members this project calls.
using System.Collections.Generic;
using DG.Tweening.Core;
using UnityEngine;

namespace DG.Tweening
{
    /// <summary>
    /// Tweens made by To and Sequence go into one list, which a hidden runner object, created on
    /// first use, advances each frame. Init here only creates that runner and ignores its three
    /// settings, which DOTween itself applies.
    /// </summary>
    public static class DOTween
    {
        internal static readonly List<Tween> live = new List<Tween>();
        private static DOTweenComponent runner;

        public static void Init(bool? recycleAllByDefault = null, bool? useSafeMode = null, LogBehaviour? logBehaviour = null)
        {
            EnsureRunner();
        }

        public static Tweener To(DOGetter<float> getter, DOSetter<float> setter, float endValue, float duration)
        {
            return Add(new ValueTweener<float>(getter, setter, endValue, duration, (a, b, t) => a + (b - a) * t, (a, b) => a + b));
        }

        public static Tweener To(DOGetter<long> getter, DOSetter<long> setter, long endValue, float duration)
        {
            return Add(new ValueTweener<long>(getter, setter, endValue, duration, (a, b, t) => (long)System.Math.Round(a + (b - a) * (double)t), (a, b) => a + b));
        }

        public static Tweener To(DOGetter<Vector3> getter, DOSetter<Vector3> setter, Vector3 endValue, float duration)
        {
            return Add(new ValueTweener<Vector3>(getter, setter, endValue, duration, (a, b, t) => a + (b - a) * t, (a, b) => a + b));
        }

        public static Sequence Sequence()
        {
            return Add(new Sequence());
        }

        internal static T Add<T>(T t) where T : Tween
        {
            EnsureRunner();
            live.Add(t);
            return t;
        }

        private static void EnsureRunner()
        {
            if (runner == null)
            {
                // A new runner means a new world (the old one was destroyed): its tweens are gone too.
                live.Clear();
                GameObject go = new GameObject("[DOTween]") { hideFlags = HideFlags.HideInHierarchy };
                Object.DontDestroyOnLoad(go);
                runner = go.AddComponent<DOTweenComponent>();
            }
        }
    }

    /// Advances every live tween by the frame's time; a tween whose target was destroyed is killed.
    public class DOTweenComponent : MonoBehaviour
    {
        private void Update()
        {
            foreach (Tween t in DOTween.live.ToArray())
            {
                if (t.killed)
                {
                    continue;
                }
                if (t.target is Object o && o == null)
                {
                    t.Kill();
                    continue;
                }
                t.Goto(t.elapsed + Time.deltaTime);
                if (t.complete)
                {
                    t.Kill();
                }
            }
        }
    }
}
