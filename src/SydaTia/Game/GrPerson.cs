/*
 * Drives a Spine UI skeleton through a small state machine with "idle" and "happy" states, both
 * handled by PersonState. It starts idle and ticks the machine every frame. SetState reapplies the
 * stored skin before it switches state.
 */
using UnityEngine;
using Spine.Unity;
using System;

namespace SydaTia.Game
{
    public class GrPerson : MonoBehaviour
    {
        StateFSM m_stateFSM = new StateFSM();

        String m_spineSkinName;
        SkeletonGraphic m_skeletonGraphic;

        void Awake()
        {
            m_skeletonGraphic = GetComponent<SkeletonGraphic>();
            // States are keyed by the enum's name, so ChangeState must receive type.ToString() to
            // find them.
            m_stateFSM.Register(GrPersonType.idle.ToString(), new PersonState(m_stateFSM));
            m_stateFSM.Register(GrPersonType.happy.ToString(), new PersonState(m_stateFSM));
            m_spineSkinName = "default";
            transform.localScale = new Vector3(1, 1, 1);
        }

        private void Start()
        {
           SetState(GrPersonType.idle);
        }


        private void Update()
        {
            m_stateFSM.UpdateState();
        }


        public void SetState(GrPersonType type)
        {
            m_skeletonGraphic.Skeleton.SetSkin(m_spineSkinName);
            m_stateFSM.ChangeState(m_skeletonGraphic, m_spineSkinName, type.ToString());
        }
    }
 
}
