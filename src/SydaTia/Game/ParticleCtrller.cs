/*
 * On a pooled particle effect, plays it each time the pool hands it out and gives it back to the
 * pool when it has finished.
 */
using Qarth;
using UnityEngine;

namespace SydaTia.Game
{
    public class ParticleCtrller : MonoBehaviour
    {
        /// <summary>The longest an effect stays out of the pool; a looping system never stops on its own.</summary>
        [SerializeField] private float m_MaxLifeTime = 3f;

        private float m_PlayTime;
        private bool m_Playing;

        private void OnEnable()
        {
            Play();
        }

        private void Start()
        {
            if (!m_Playing)
            {
                Play();
            }
        }

        private void OnDisable()
        {
            m_Playing = false;
        }

        /// <summary>Restarts every particle system of the effect, its inactive children's too.</summary>
        public void Play()
        {
            m_PlayTime = 0f;
            m_Playing = true;
            ParticleSystem[] systems = GetComponentsInChildren<ParticleSystem>(true);
            for (int i = 0; i < systems.Length; i++)
            {
                systems[i].Clear();
                systems[i].Play();
            }
        }

        private void Update()
        {
            if (!m_Playing)
            {
                return;
            }
            m_PlayTime += Time.deltaTime;
            if (m_PlayTime >= m_MaxLifeTime || !IsAnyPlaying())
            {
                Recycle();
            }
        }

        private bool IsAnyPlaying()
        {
            ParticleSystem[] systems = GetComponentsInChildren<ParticleSystem>(true);
            for (int i = 0; i < systems.Length; i++)
            {
                if (systems[i].isPlaying)
                {
                    return true;
                }
            }
            return false;
        }

        private void Recycle()
        {
            m_Playing = false;
            TMonoSingleton<GameObjectPoolMgr>.S.Recycle(gameObject);
        }
    }
}
