// Stand-in for Spine's runtime skeleton data (Spine.SkeletonData, Spine.Animation, Spine.Skin): the art is missing, so every animation asked for by name exists and lasts a fixed time.
using System.Collections.Generic;

namespace Spine
{
    public class SkeletonData
    {
        /// <summary>Length of every animation, in seconds of scaled time.</summary>
        public const float AnimationDuration = 1f;

        readonly Dictionary<string, Animation> m_Animations = new Dictionary<string, Animation>();

        /// <summary>The named animation; with no art, each name is a blank animation of fixed length.</summary>
        public Animation FindAnimation(string animationName)
        {
            if (string.IsNullOrEmpty(animationName)) return null;
            if (!m_Animations.TryGetValue(animationName, out var a))
                m_Animations[animationName] = a = new Animation(animationName, AnimationDuration);
            return a;
        }
    }

    public class Animation
    {
        public float duration;

        public Animation(string name, float duration)
        {
            Name = name;
            this.duration = duration;
        }

        public string Name { get; }
    }

    public class Skin
    {
        public Skin(string name) { Name = name; }
        public string Name { get; }
    }
}
