// Stand-in for Unity's ParticleSystem: its timing settings (the deprecated members the game reads) and whether it plays, on the scaled clock; no particles are simulated or drawn.
namespace UnityEngine
{
    public sealed class ParticleSystem : Component
    {
        // Unity's defaults for a new system
        [SerializeField] float m_Duration = 5f;
        [SerializeField] bool m_Loop = true;
        [SerializeField] float m_StartDelay;
        [SerializeField] float m_StartLifetime = 5f;
        [SerializeField] float m_EmissionRate = 10f;
        [SerializeField] bool m_EnableEmission = true;

        bool m_Playing;
        float m_PlayStartTime;

        public float duration { get { return m_Duration; } }
        public bool loop { get { return m_Loop; } set { m_Loop = value; } }
        public float startDelay { get { return m_StartDelay; } set { m_StartDelay = value; } }
        public float startLifetime { get { return m_StartLifetime; } set { m_StartLifetime = value; } }
        public float emissionRate { get { return m_EmissionRate; } set { m_EmissionRate = value; } }
        public bool enableEmission { get { return m_EnableEmission; } set { m_EnableEmission = value; } }

        /// <summary>True from Play until Stop, or until a non-looping system's last particle has died (delay + duration + lifetime).</summary>
        public bool isPlaying
        {
            get
            {
                if (!m_Playing) return false;
                if (!m_Loop && Time.time - m_PlayStartTime >= m_StartDelay + m_Duration + m_StartLifetime) m_Playing = false;
                return m_Playing;
            }
        }

        // Like Unity, Play, Stop and Clear act on the child systems too.
        public void Play()
        {
            foreach (var ps in GetComponentsInChildren<ParticleSystem>(true))
            {
                if (ps.isPlaying) continue;
                ps.m_Playing = true;
                ps.m_PlayStartTime = Time.time;
            }
        }

        public void Stop()
        {
            foreach (var ps in GetComponentsInChildren<ParticleSystem>(true)) ps.m_Playing = false;
        }

        /// <summary>Removes all live particles: none are simulated, so there is nothing to remove.</summary>
        public void Clear() { }
    }
}
