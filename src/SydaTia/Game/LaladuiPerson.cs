/*
 * Sets up the Laladui character's Spine UI animation states: Awake registers idle, walk and
 * comeon, Start opens with comeon rather than idle, Update advances the current state every frame,
 * and SetState reapplies the default skin before each switch.
 */
using DG.Tweening;
using Spine;
using Spine.Unity;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
namespace SydaTia.Game
{
    /// <summary>
    /// 人员
    /// </summary>
    public class LaladuiPerson : MonoBehaviour
    {
        StateFSM m_stateFSM = new StateFSM();

        private string m_spineSkinName;
        private SkeletonGraphic m_skeletonGraphic;

        private void Awake()
        {
            m_skeletonGraphic = GetComponent<SkeletonGraphic>();
            m_stateFSM.Register("idle", new PersonState(m_stateFSM));
            m_stateFSM.Register("walk", new PersonState(m_stateFSM));
            m_stateFSM.Register("comeon", new PersonState(m_stateFSM));
            m_spineSkinName = "default";
            transform.localScale = new Vector3(0.8f, 0.8f, 0.8f);
        }

        private void Start()
        {
            SetState(LaladuiPersonType.comeon);
        }

        private void Update()
        {
            m_stateFSM.UpdateState();
        }

        /// <summary>
        /// 设置状态
        /// </summary>
        public void SetState(LaladuiPersonType type)
        {
            m_skeletonGraphic.Skeleton.SetSkin(m_spineSkinName);
            // LaladuiPersonType.comeon is passed as "comeon", the third key registered in Awake;
            // only the three names registered there have states.
            m_stateFSM.ChangeState(m_skeletonGraphic, m_spineSkinName, type.ToString());
        }
    }

}
