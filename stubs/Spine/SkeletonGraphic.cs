// Stand-in for Spine's runtime (Spine.Unity SkeletonGraphic): keeps skin and animation, advances them each Update on scaled time, renders nothing.
using UnityEngine;

namespace Spine.Unity
{
    public class SkeletonGraphic : UnityEngine.UI.MaskableGraphic
    {
        public SkeletonDataAsset skeletonDataAsset;
        public string initialSkinName = "default";
        public string startingAnimation = "";
        public bool startingLoop;

        Skeleton m_Skeleton;
        AnimationState m_State;

        public SkeletonDataAsset SkeletonDataAsset
        {
            get
            {
                // The art is missing: a graphic without an asset gets a blank one named after its object.
                if (skeletonDataAsset == null)
                    skeletonDataAsset = new SkeletonDataAsset { name = gameObject.name + "_SkeletonData" };
                return skeletonDataAsset;
            }
        }

        public SkeletonData SkeletonData { get { return Skeleton.Data; } }

        public Skeleton Skeleton { get { Initialize(); return m_Skeleton; } }

        public AnimationState AnimationState { get { Initialize(); return m_State; } }

        /// <summary>Builds the skeleton from the asset once, with the initial skin, and starts the starting animation.</summary>
        void Initialize()
        {
            if (m_Skeleton != null) return;
            var data = SkeletonDataAsset.GetSkeletonData(false);
            m_Skeleton = new Skeleton(data);
            m_State = new AnimationState(data);
            if (!string.IsNullOrEmpty(initialSkinName)) m_Skeleton.SetSkin(initialSkinName);
            if (!string.IsNullOrEmpty(startingAnimation)) m_State.SetAnimation(0, startingAnimation, startingLoop);
        }

        void Update()
        {
            AnimationState.Update(Time.deltaTime);
        }
    }
}
