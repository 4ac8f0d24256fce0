// Stand-in for Spine's runtime animation state (Spine.AnimationState, Spine.TrackEntry): tracks play named animations of fixed length and report Complete at the end of each play (each loop).
using System.Collections.Generic;

namespace Spine
{
    public class TrackEntry
    {
        internal int m_CompletedLoops;

        public int TrackIndex { get; internal set; }
        public Animation Animation { get; internal set; }
        public bool Loop { get; set; }
        /// <summary>Seconds this entry has played.</summary>
        public float TrackTime { get; internal set; }

        public override string ToString() { return Animation == null ? "<none>" : Animation.Name; }
    }

    public class AnimationState
    {
        public delegate void TrackEntryDelegate(TrackEntry trackEntry);

        readonly SkeletonData m_Data;
        readonly List<TrackEntry> m_Tracks = new List<TrackEntry>();

        public AnimationState(SkeletonData data) { m_Data = data; }

        /// <summary>Raised each time an animation plays to its end (each loop for a looping one).</summary>
        public event TrackEntryDelegate Complete;

        /// <summary>Replaces what plays on the track with the named animation, from its start.</summary>
        public TrackEntry SetAnimation(int trackIndex, string animationName, bool loop)
        {
            var animation = m_Data.FindAnimation(animationName);
            if (animation == null) throw new System.ArgumentException("Animation not found: " + animationName, nameof(animationName));
            while (m_Tracks.Count <= trackIndex) m_Tracks.Add(null);
            var entry = new TrackEntry { TrackIndex = trackIndex, Animation = animation, Loop = loop };
            m_Tracks[trackIndex] = entry;
            return entry;
        }

        /// <summary>Advances every track by delta seconds and reports the plays that ended.</summary>
        public void Update(float delta)
        {
            foreach (var entry in m_Tracks.ToArray())
            {
                if (entry == null) continue;
                entry.TrackTime += delta;
                float duration = entry.Animation.duration;
                if (!entry.Loop && entry.m_CompletedLoops > 0) continue;
                while (entry.TrackTime >= duration * (entry.m_CompletedLoops + 1))
                {
                    entry.m_CompletedLoops++;
                    Complete?.Invoke(entry);
                    if (!entry.Loop || duration <= 0f || m_Tracks[entry.TrackIndex] != entry) break;
                }
            }
        }
    }
}
