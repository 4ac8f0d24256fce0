/*
 * Drives the Spine graphic on this object through a state machine with "idle" and "walk" states.
 * Awake caches the SkeletonGraphic, the default skin and a 0.8 scale before Start selects idle,
 * and Update ticks the machine every frame.
 */
using UnityEngine;
using UnityEngine.UI;
using Qarth;
using Spine.Unity;
using DG.Tweening;

namespace SydaTia.Game
{  
    public class SkatePerson : MonoBehaviour
    {
        StateFSM m_stateFSM = new StateFSM();
        private string m_spineSkinName;
        private SkeletonGraphic m_skeletonGraphic;

        private void Awake()
        {
            m_skeletonGraphic = GetComponent<SkeletonGraphic>();
            m_stateFSM.Register("idle", new PersonState(m_stateFSM));
            m_stateFSM.Register("walk", new PersonState(m_stateFSM));
            m_spineSkinName = "default";
            this.transform.localScale = new Vector3(0.8f, 0.8f, 0.8f);
        }

        private void Start()
        {
            SetState(SkatePersonType.idle);
        }
        private void Update()
        {
            m_stateFSM.UpdateState();
        }

        public void SetState(SkatePersonType type)
        {
            // Reapplies the skin before each change and uses the enum value's name as the state
            // key, so only names registered in Awake match a state.
            m_skeletonGraphic.Skeleton.SetSkin(m_spineSkinName);
            m_stateFSM.ChangeState(m_skeletonGraphic, m_spineSkinName, type.ToString());
        }
    }
}
