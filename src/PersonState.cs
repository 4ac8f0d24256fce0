/*
 * Holds one character animation state. EnterState records the given SkeletonGraphic's object, data
 * asset, material, skin and animation name. The first UpdateState after a tiny real-time delay
 * then applies them once through SetSpine, which loops the named animation on track 0.
 */
using Spine.Unity;
using UnityEngine;
using UnityEngine.UI;

public class PersonState : StateObject
{
    /// <summary>
    /// Delay in real seconds between EnterState and SetSpine; it is compared against
    /// realtimeSinceStartup, so Time.timeScale has no effect.
    /// </summary>
    float m_currentTime = 0.0001f;
    SkeletonGraphic skeletonGraphic;
    GameObject go;

    SkeletonDataAsset skeletonData;
    Material material;
    string m_statename;
    bool m_start;
    float m_lastTime;
    string spineSkinName;

    public PersonState(StateFSM _sm) : 
        base(_sm)
    {
    }

    public override void EnterState(SkeletonGraphic skeletonGraphic, string spineSkinName, string statename)
    {
        this.spineSkinName = spineSkinName;
        go = skeletonGraphic.transform.gameObject;
        skeletonData = skeletonGraphic.SkeletonDataAsset;
        material = skeletonGraphic.material;
        m_start = true;
        m_lastTime = Time.realtimeSinceStartup;
        m_statename = statename;
    }

    public void SetSpine()
    {
        skeletonGraphic = go.GetComponent<SkeletonGraphic>();
        skeletonGraphic.skeletonDataAsset = skeletonData;
        skeletonGraphic.material = material;
        skeletonGraphic.initialSkinName = spineSkinName;
        skeletonGraphic.startingAnimation = m_statename;
        // Resetting slots to the setup pose first keeps attachments left by a previous animation
        // from carrying over into the new loop.
        skeletonGraphic.Skeleton.SetSlotsToSetupPose();
        skeletonGraphic.AnimationState.SetAnimation(0, m_statename, true);
    }

    public override void ExitState()
    {
    }

    public override void UpdateState()
    {
        if (m_start && (Time.realtimeSinceStartup - m_lastTime) >= m_currentTime)
        {
            SetSpine();
            m_start = false;
        }
    }

}
