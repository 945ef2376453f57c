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

    public enum LogBehaviour { Default, Verbose, ErrorsOnly }

    public enum LoopType { Restart, Yoyo, Incremental }

    public enum Ease { Linear, InQuad, OutQuad, InOutQuad, InBack, OutBack }

    public enum PathType { Linear, CatmullRom }

    public enum PathMode { Ignore, Full3D, TopDown2D, Sidescroller2D }

    /// A tween plays from its start to its end over its duration, loop by loop, on the engine clock.
    public abstract class Tween
    {
        internal float duration;
        internal float delay;
        internal int loops = 1;
        internal LoopType loopType;
        internal Ease ease = Ease.OutQuad;
        internal bool relative;
        internal bool autoKill = true;
        private bool killing;
        internal bool playing = true;
        internal bool started;
        internal bool complete;
        internal bool killed;
        internal float elapsed;
        internal object target;
        internal object id;
        internal Sequence parent;
        internal TweenCallback onStart, onUpdate, onComplete, onKill;

        internal float FullDuration
        {
            get { return loops < 0 ? float.PositiveInfinity : delay + duration * Math.Max(loops, 1); }
        }

        /// Takes the start values when the tween first plays.
        internal abstract void Startup();

        /// Sets the values at eased position t of a loop; loop counts the finished incremental loops.
        internal abstract void Apply(float t, int loop);

        /// Puts the tween at time t since it began (its delay included).
        internal void Goto(float t)
        {
            if (killed)
            {
                return;
            }
            elapsed = t;
            if (t < delay)
            {
                return;
            }
            if (!started)
            {
                started = true;
                Startup();
                if (onStart != null) onStart();
            }
            float p = t - delay;
            int n = loops < 0 ? int.MaxValue : Math.Max(loops, 1);
            bool done = loops >= 0 && p >= duration * n;
            int loop = done ? n - 1 : (duration > 0 ? (int)(p / duration) : 0);
            float local = done || duration <= 0 ? 1f : p / duration - loop;
            if (loopType == LoopType.Yoyo && loop % 2 == 1)
            {
                local = 1f - local;
            }
            Apply(Evaluate(ease, local), loopType == LoopType.Incremental ? loop : 0);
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
            const float s = 1.70158f;
            switch (ease)
            {
                case Ease.Linear: return t;
                case Ease.InQuad: return t * t;
                case Ease.InOutQuad: return t < 0.5f ? 2 * t * t : 1 - 2 * (1 - t) * (1 - t);
                case Ease.InBack: return t * t * ((s + 1) * t - s);
                case Ease.OutBack: t -= 1; return t * t * ((s + 1) * t + s) + 1;
                default: return 1 - (1 - t) * (1 - t);
            }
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
                Goto(FullDuration);
            }
            killed = true;
            playing = false;
            DOTween.live.Remove(this);
            if (onKill != null) onKill();
        }

        public void Complete()
        {
            if (loops >= 0)
            {
                Goto(FullDuration);
                if (autoKill) Kill();
            }
        }

        public void Pause() { playing = false; }
        public void Play() { playing = !killed; }
        public bool IsPlaying() { return playing && !complete; }
        public bool IsComplete() { return complete; }
        public float Elapsed() { return elapsed; }

        public float Duration(bool includeLoops = true)
        {
            return includeLoops ? FullDuration - delay : duration;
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

        internal override void Apply(float t, int loop)
        {
            setter(lerp(start, end, t + loop));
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
            t.parent = this;
            items.Add(new KeyValuePair<float, Tween>(atPosition, t));
            lastStart = atPosition;
            duration = Math.Max(duration, atPosition + t.FullDuration);
            return this;
        }

        public Sequence Append(Tween t)
        {
            return Insert(duration, t);
        }

        public Sequence Join(Tween t)
        {
            float at = lastStart;
            Insert(at, t);
            return this;
        }

        public Sequence AppendInterval(float interval)
        {
            duration += interval;
            return this;
        }

        public Sequence AppendCallback(TweenCallback callback)
        {
            return Insert(duration, new CallbackTween { onStart = callback });
        }

        internal override void Startup()
        {
        }

        internal override void Apply(float t, int loop)
        {
            float at = t * duration;
            foreach (KeyValuePair<float, Tween> item in items)
            {
                if (item.Value.started || at >= item.Key)
                {
                    item.Value.Goto(Math.Clamp(at - item.Key, 0f, item.Value.FullDuration));
                }
            }
        }

        private sealed class CallbackTween : Tween
        {
            internal override void Startup() { }
            internal override void Apply(float t, int loop) { }
        }
    }

    public static class TweenSettingsExtensions
    {
        public static T SetEase<T>(this T t, Ease ease) where T : Tween { t.ease = ease; return t; }
        public static T SetLoops<T>(this T t, int loops, LoopType loopType = LoopType.Restart) where T : Tween { t.loops = loops; t.loopType = loopType; return t; }
        public static T SetRelative<T>(this T t, bool isRelative = true) where T : Tween { t.relative = isRelative; return t; }
        public static T SetDelay<T>(this T t, float delay) where T : Tween { t.delay = delay; return t; }
        public static T SetAutoKill<T>(this T t, bool autoKillOnCompletion = true) where T : Tween { t.autoKill = autoKillOnCompletion; return t; }
        public static T SetId<T>(this T t, object id) where T : Tween { t.id = id; return t; }
        public static T SetTarget<T>(this T t, object target) where T : Tween { t.target = target; return t; }
        public static T OnStart<T>(this T t, TweenCallback action) where T : Tween { t.onStart = action; return t; }
        public static T OnUpdate<T>(this T t, TweenCallback action) where T : Tween { t.onUpdate = action; return t; }
        public static T OnComplete<T>(this T t, TweenCallback action) where T : Tween { t.onComplete = action; return t; }
        public static T OnKill<T>(this T t, TweenCallback action) where T : Tween { t.onKill = action; return t; }
    }
}
