// Stand-in for Spine's Unity asset (Spine.Unity.SkeletonDataAsset): a blank skeleton asset carrying its name; its data holds every animation name asked for.
namespace Spine.Unity
{
    public class SkeletonDataAsset : UnityEngine.Object
    {
        SkeletonData m_Data;

        public SkeletonData GetSkeletonData(bool quiet)
        {
            return m_Data ?? (m_Data = new SkeletonData());
        }
    }
}
