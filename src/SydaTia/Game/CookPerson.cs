/*
 * Animates a cook character with Spine. Awake caches the SkeletonGraphic, registers "idle" and
 * "walk" states on one state machine and scales the character to 0.8. Start enters idle, and
 * Update ticks the current state every frame.
 */
using UnityEngine;
using Spine.Unity;

namespace SydaTia.Game
{
    public class CookPerson : MonoBehaviour
    {
        private StateFSM m_stateFSM = new StateFSM();
        private string m_spineSkinName;
        private SkeletonGraphic m_skeletonGraphic;

        private void Awake()
        {
            m_skeletonGraphic = GetComponent<SkeletonGraphic>();

            m_stateFSM.Register("idle", new PersonState(m_stateFSM));
            m_stateFSM.Register("walk", new PersonState(m_stateFSM));

            m_spineSkinName = "default";
            transform.localScale = new Vector3(0.8f, 0.8f, 0.8f);
        }

        void Start()
        {
            SetState(CookPersonType.idle);
        }

        // Update is called once per frame
        void Update()
        {
            m_stateFSM.UpdateState();
        }

        /// <summary>
        /// Applies the default skin, then switches state by passing the enum member's name as the
        /// state key, in the same form as the keys registered in Awake.
        /// </summary>
        public void SetState(CookPersonType type)
        {
            m_skeletonGraphic.Skeleton.SetSkin(m_spineSkinName);
            m_stateFSM.ChangeState(m_skeletonGraphic, m_spineSkinName, type.ToString());
        }

    }
}
