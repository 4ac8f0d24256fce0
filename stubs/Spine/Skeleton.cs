// Stand-in for Spine's runtime skeleton (Spine.Skeleton): a blank skeleton; there are no skins to wear nor bones or slots to pose.
namespace Spine
{
    public class Skeleton
    {
        public Skeleton(SkeletonData data) { Data = data; }

        public SkeletonData Data { get; }

        /// <summary>Sets the skin: a blank skeleton has no skins, so nothing changes.</summary>
        public void SetSkin(string skinName) { }

        /// <summary>Resets slots to the setup pose: a blank skeleton has no slots, so its pose is already the setup pose.</summary>
        public void SetSlotsToSetupPose() { }
    }
}
