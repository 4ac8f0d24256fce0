/*
 * Plays a Spine UI skeleton through a two-state machine. Awake registers the "build_left" and
 * "build_right" states. Start enters "build_left", and Update advances the machine every frame.
 */
using UnityEngine;
using Spine.Unity;
using Spine;

namespace SydaTia.Game
{
    public class FloorGrade : MonoBehaviour
    {
        string m_spineSkinName;
        SkeletonGraphic m_skeletonGraphic;

        StateFSM m_stateFSM = new StateFSM();

        void Awake()
        {
            m_skeletonGraphic = GetComponent<SkeletonGraphic>();

            m_stateFSM.Register("build_left", new PersonState(m_stateFSM));
            m_stateFSM.Register("build_right", new PersonState(m_stateFSM));

            m_spineSkinName = "default";
            transform.localScale = new Vector3(0.8f, 0.8f, 0.8f);
        }

        void Start()
        {
            SetState(FloorGradeType.build_left);
        }

        void Update()
        {
            m_stateFSM.UpdateState();
        }

        /// <summary>
        /// Reapplies the skin before each change. The enum value's name is the state key, which
        /// lines up with the names registered in Awake.
        /// </summary>
        public void SetState(FloorGradeType type)
        {
            m_skeletonGraphic.Skeleton.SetSkin(m_spineSkinName);
            m_stateFSM.ChangeState(m_skeletonGraphic, m_spineSkinName, type.ToString());
        }
    }
}
