// Stand-in for DOTween (tweens, sequences and their settings): only the members this project calls.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening.Core
{
    public delegate T DOGetter<out T>();
    public delegate void DOSetter<in T>(T pNewValue);
}

namespace DG.Tweening.Plugins.Options
{
    /// The project names this namespace only; a type keeps it visible to other assemblies.
    public struct NoOptions
    {
    }
}

namespace DG.Tweening
{
    public delegate void TweenCallback();

    public enum LogBehaviour { ErrorsOnly }

    /// <summary>
    /// Only Restart and Yoyo are here; DOTween also has Incremental.
    /// </summary>
    public enum LoopType { Restart, Yoyo }

    /// <summary>
    /// Only two of DOTween's many eases are here, and the values are not DOTween's own.
    /// </summary>
    public enum Ease { Linear, OutQuad }

    public enum PathType { Linear }

    public enum PathMode { TopDown2D }

    /// A tween plays from its start to its end over its duration, loop by loop, on the engine clock.
    public abstract class Tween
    {
        internal float duration;
        internal int loops = 1;
        internal LoopType loopType;
        internal Ease ease = Ease.OutQuad;
        internal bool relative;
        private bool killing;
        internal bool started;
        internal bool complete;
        internal bool killed;
        internal float elapsed;
        internal object target;
        internal TweenCallback onUpdate, onComplete;

        /// Takes the start values when the tween first plays.
        internal abstract void Startup();

        /// Sets the values at eased position t of a loop.
        internal abstract void Apply(float t);

        /// Puts the tween at time p since it began.
        internal void Goto(float p)
        {
            if (killed)
            {
                return;
            }
            elapsed = p;
            if (!started)
            {
                started = true;
                Startup();
            }
            int n = loops < 0 ? int.MaxValue : Math.Max(loops, 1);
            bool done = loops >= 0 && p >= duration * n;
            int loop = done ? n - 1 : (duration > 0 ? (int)(p / duration) : 0);
            float local = done || duration <= 0 ? 1f : p / duration - loop;
            if (loopType == LoopType.Yoyo && loop % 2 == 1)
            {
                local = 1f - local;
            }
            Apply(Evaluate(ease, local));
            if (onUpdate != null) onUpdate();
            if (done && !complete)
            {
                complete = true;
                if (onComplete != null) onComplete();
            }
            else if (!done)
            {
                complete = false;
            }
        }

        internal static float Evaluate(Ease ease, float t)
        {
            return ease == Ease.Linear ? t : 1 - (1 - t) * (1 - t);
        }

        public void Kill(bool complete = false)
        {
            // a Kill from the tween's own callbacks while it completes is ignored
            if (killed || killing)
            {
                return;
            }
            killing = true;
            if (complete && loops >= 0)
            {
                Goto(Duration());
            }
            killed = true;
            DOTween.live.Remove(this);
        }

        public bool IsComplete() { return complete; }

        public float Duration()
        {
            return loops < 0 ? float.PositiveInfinity : duration * Math.Max(loops, 1);
        }
    }

    public abstract class Tweener : Tween
    {
    }

    /// Tweens a value through a getter and setter; relative tweens add the end value to the start.
    internal sealed class ValueTweener<T> : Tweener
    {
        private readonly Core.DOGetter<T> getter;
        private readonly Core.DOSetter<T> setter;
        private readonly T endValue;
        private readonly Func<T, T, float, T> lerp;
        private readonly Func<T, T, T> add;
        private T start, end;

        internal ValueTweener(Core.DOGetter<T> getter, Core.DOSetter<T> setter, T endValue, float duration, Func<T, T, float, T> lerp, Func<T, T, T> add)
        {
            this.getter = getter;
            this.setter = setter;
            this.endValue = endValue;
            this.duration = duration;
            this.lerp = lerp;
            this.add = add;
        }

        internal override void Startup()
        {
            start = getter();
            end = relative ? add(start, endValue) : endValue;
        }

        internal override void Apply(float t)
        {
            setter(lerp(start, end, t));
        }
    }

    /// Plays its tweens side by side on one timeline.
    public sealed class Sequence : Tween
    {
        private readonly List<KeyValuePair<float, Tween>> items = new List<KeyValuePair<float, Tween>>();
        private float lastStart;

        internal Sequence()
        {
            ease = Ease.Linear;
        }

        public Sequence Insert(float atPosition, Tween t)
        {
            DOTween.live.Remove(t);
            items.Add(new KeyValuePair<float, Tween>(atPosition, t));
            lastStart = atPosition;
            duration = Math.Max(duration, atPosition + t.Duration());
            return this;
        }

        public Sequence Append(Tween t)
        {
            return Insert(duration, t);
        }

        public Sequence Join(Tween t)
        {
            return Insert(lastStart, t);
        }

        internal override void Startup()
        {
        }

        internal override void Apply(float t)
        {
            float at = t * duration;
            foreach (KeyValuePair<float, Tween> item in items)
            {
                if (item.Value.started || at >= item.Key)
                {
                    item.Value.Goto(Math.Clamp(at - item.Key, 0f, item.Value.Duration()));
                }
            }
        }
    }

    public static class TweenSettingsExtensions
    {
        public static T SetEase<T>(this T t, Ease ease) where T : Tween { t.ease = ease; return t; }
        public static T SetLoops<T>(this T t, int loops, LoopType loopType = LoopType.Restart) where T : Tween { t.loops = loops; t.loopType = loopType; return t; }
        public static T SetRelative<T>(this T t, bool isRelative = true) where T : Tween { t.relative = isRelative; return t; }
        public static T SetTarget<T>(this T t, object target) where T : Tween { t.target = target; return t; }
        public static T OnUpdate<T>(this T t, TweenCallback action) where T : Tween { t.onUpdate = action; return t; }
        public static T OnComplete<T>(this T t, TweenCallback action) where T : Tween { t.onComplete = action; return t; }
    }
}
