// Stand-in for the Spine runtime's animation state (Spine namespace): tracks of named animations, state only; every animation lasts Animation.DefaultDuration, and Start/Complete/End fire as SkeletonAnimation steps it on the frame loop.
using System.Collections.Generic;

namespace Spine
{
    public class Animation
    {
        // No skeleton data here, so every animation has this length (seconds).
        public static float DefaultDuration = 1f;

        public Animation(string name)
        {
            Name = name;
            Duration = DefaultDuration;
        }

        public string Name { get; private set; }
        public float Duration { get; private set; }
    }

    public class TrackEntry
    {
        internal int completed;

        public Animation Animation { get; internal set; }
        public int TrackIndex { get; internal set; }
        public bool Loop { get; set; }
        public float Delay { get; set; }
        public float TrackTime { get; set; }
        public TrackEntry Next { get; internal set; }
    }

    public class Event
    {
    }

    public class Skeleton
    {
        public string SkinName { get; private set; }

        /// <summary>
        /// Only the name is stored, and any name is accepted, whereas the Spine runtime looks the
        /// skin up in the skeleton data, throws when no skin has that name, and applies the skin's
        /// attachments.
        /// </summary>
        public void SetSkin(string skinName)
        {
            SkinName = skinName;
        }
    }

    public class AnimationState
    {
        public delegate void TrackEntryDelegate(TrackEntry trackEntry);

        readonly List<TrackEntry> tracks = new List<TrackEntry>();

        public event TrackEntryDelegate Start;
        public event TrackEntryDelegate End;
        public event TrackEntryDelegate Complete;

        public float TimeScale { get; set; } = 1f;

        public TrackEntry GetCurrent(int trackIndex)
        {
            return trackIndex < tracks.Count ? tracks[trackIndex] : null;
        }

        /// <summary>
        /// Any name is taken here and plays for Animation.DefaultDuration, whereas the Spine
        /// runtime looks the name up in the skeleton data and throws an ArgumentException when no
        /// animation has that name.
        /// </summary>
        public TrackEntry SetAnimation(int trackIndex, string animationName, bool loop)
        {
            TrackEntry entry = new TrackEntry { Animation = new Animation(animationName), TrackIndex = trackIndex, Loop = loop };
            Begin(trackIndex, entry);
            return entry;
        }

        public TrackEntry AddAnimation(int trackIndex, string animationName, bool loop, float delay)
        {
            TrackEntry last = GetCurrent(trackIndex);
            if (last == null)
            {
                TrackEntry first = SetAnimation(trackIndex, animationName, loop);
                first.Delay = delay;
                return first;
            }
            while (last.Next != null)
                last = last.Next;
            // A delay of 0 or less counts from the end of the previous animation.
            if (delay <= 0)
                delay += last.Animation.Duration;
            TrackEntry entry = new TrackEntry { Animation = new Animation(animationName), TrackIndex = trackIndex, Loop = loop, Delay = delay };
            last.Next = entry;
            return entry;
        }

        public void ClearTracks()
        {
            for (int i = 0; i < tracks.Count; i++)
            {
                TrackEntry old = tracks[i];
                tracks[i] = null;
                if (old != null && End != null)
                    End(old);
            }
        }

        // Called by SkeletonAnimation on every frame with the frame's time.
        public void Update(float delta)
        {
            delta *= TimeScale;
            for (int i = 0; i < tracks.Count; i++)
            {
                TrackEntry entry = tracks[i];
                if (entry == null)
                    continue;
                entry.TrackTime += delta;
                float duration = entry.Animation.Duration;
                while (duration > 0 && entry.TrackTime >= duration * (entry.completed + 1) && (entry.Loop || entry.completed == 0))
                {
                    entry.completed++;
                    if (Complete != null)
                        Complete(entry);
                }
                TrackEntry next = entry.Next;
                if (next != null && entry.TrackTime >= next.Delay && tracks[i] == entry)
                {
                    next.TrackTime = entry.TrackTime - next.Delay;
                    Begin(i, next);
                }
            }
        }

        void Begin(int trackIndex, TrackEntry entry)
        {
            while (tracks.Count <= trackIndex)
                tracks.Add(null);
            TrackEntry old = tracks[trackIndex];
            tracks[trackIndex] = entry;
            if (old != null && End != null)
                End(old);
            if (Start != null)
                Start(entry);
        }
    }
}
