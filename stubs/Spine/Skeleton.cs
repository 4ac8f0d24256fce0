// Stand-in for Spine's runtime skeleton (Spine.Skeleton): holds the skin set on it; there are no bones or slots to pose.
namespace Spine
{
    public class Skeleton
    {
        public Skeleton(SkeletonData data) { Data = data; }

        public SkeletonData Data { get; }
        public Skin Skin { get; private set; }

        public void SetSkin(string skinName)
        {
            Skin = string.IsNullOrEmpty(skinName) ? null : new Skin(skinName);
        }

        /// <summary>Resets slots to the setup pose: a blank skeleton has no slots, so its pose is already the setup pose.</summary>
        public void SetSlotsToSetupPose() { }
    }
}
