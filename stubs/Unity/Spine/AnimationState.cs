// Stand-in for Spine (AnimationState, TrackEntry, Animation): only the members this project calls.
using System.Collections.Generic;

namespace Spine
{
    public class Animation
    {
        public Animation(string name, float duration)
        {
            Name = name;
            Duration = duration;
        }

        public string Name { get; private set; }
        public float Duration { get; private set; }
    }

    public class TrackEntry
    {
        public Animation Animation { get; internal set; }
        public bool Loop { get; set; }
        public float Delay { get; set; }
        public float TrackTime { get; set; }

        public event AnimationState.TrackEntryDelegate Complete;

        internal void OnComplete() { if (Complete != null) Complete(this); }
    }

    /// Plays named animations per track. Every animation lasts SkeletonAnimation.DefaultDuration seconds;
    /// Complete fires at each end of a loop; a queued entry starts when the current one has played for
    /// its delay (a delay of 0 or less counts from the current animation's end).
    public class AnimationState
    {
        public delegate void TrackEntryDelegate(TrackEntry trackEntry);

        public event TrackEntryDelegate Complete;

        /// Stand-in only: the component that made this state (a cloned component makes its own).
        internal object owner;

        private readonly List<TrackEntry> current = new List<TrackEntry>();
        private readonly List<Queue<TrackEntry>> queued = new List<Queue<TrackEntry>>();

        public TrackEntry GetCurrent(int trackIndex)
        {
            return trackIndex < current.Count ? current[trackIndex] : null;
        }

        /// <summary>
        /// Any name plays here, always for DefaultDuration seconds. The real spine-csharp
        /// AnimationState looks the name up in its skeleton data and throws when the skeleton data
        /// has no animation of that name.
        /// </summary>
        public TrackEntry SetAnimation(int trackIndex, string animationName, bool loop)
        {
            Track(trackIndex).Clear();
            TrackEntry entry = NewEntry(animationName, loop);
            Begin(trackIndex, entry);
            return entry;
        }

        public TrackEntry AddAnimation(int trackIndex, string animationName, bool loop, float delay)
        {
            TrackEntry entry = NewEntry(animationName, loop);
            entry.Delay = delay;
            if (GetCurrent(trackIndex) == null)
            {
                Begin(trackIndex, entry);
            }
            else
            {
                Track(trackIndex).Enqueue(entry);
            }
            return entry;
        }

        public void ClearTrack(int trackIndex)
        {
            Track(trackIndex).Clear();
            Begin(trackIndex, null);
        }

        public void Update(float delta)
        {
            for (int i = 0; i < current.Count; i++)
            {
                TrackEntry entry = current[i];
                if (entry == null)
                {
                    continue;
                }
                float duration = entry.Animation.Duration;
                float before = entry.TrackTime;
                entry.TrackTime += delta;
                if (duration > 0 && (entry.Loop || before < duration))
                {
                    int cycles = (int)(entry.TrackTime / duration) - (int)(before / duration);
                    for (int c = 0; c < cycles && current[i] == entry; c++)
                    {
                        entry.OnComplete();
                        if (Complete != null) Complete(entry);
                        if (!entry.Loop) break;
                    }
                }
                if (current[i] == entry && queued[i].Count > 0)
                {
                    TrackEntry next = queued[i].Peek();
                    float startAt = next.Delay > 0 ? next.Delay : duration + next.Delay;
                    if (entry.TrackTime >= startAt)
                    {
                        Begin(i, queued[i].Dequeue());
                    }
                }
            }
        }

        private Queue<TrackEntry> Track(int trackIndex)
        {
            while (current.Count <= trackIndex)
            {
                current.Add(null);
                queued.Add(new Queue<TrackEntry>());
            }
            return queued[trackIndex];
        }

        private TrackEntry NewEntry(string animationName, bool loop)
        {
            return new TrackEntry
            {
                Animation = new Animation(animationName, Unity.SkeletonAnimation.DefaultDuration),
                Loop = loop,
            };
        }

        private void Begin(int trackIndex, TrackEntry entry)
        {
            Track(trackIndex);
            current[trackIndex] = entry;
        }
    }
}
