/*
 * Destroys its GameObject once the longest-running enabled child particle system should have
 * finished.
 */
using UnityEngine;

public class ParticleAutoDestruction : MonoBehaviour
{
    private float time;

    void Start()
    {
        time = ParticleSystemLength();
        // -1 means a looping system, which stays until something else removes it.
        if (time >= 0)
            Invoke("DestroySelf", time);
    }

    void DestroySelf()
    {
        Destroy(gameObject);
    }

    /// <summary>
    /// Returns the largest startDelay plus lifetime among enabled systems, using duration instead
    /// when that is longer and the rate is positive. Any enabled looping system returns -1.
    /// Example: delay 0.5, duration 2, lifetime 1 and rate 10 give 2.5.
    /// </summary>
    float ParticleSystemLength()
    {
        ParticleSystem[] particleSystems = this.transform.GetComponentsInChildren<ParticleSystem>();
        float length = 0f;
        foreach (var particleSystem in particleSystems)
        {
            if (particleSystem.enableEmission)
            {
                if (particleSystem.loop)
                    return -1;
                float particleLength;
                if (particleSystem.emissionRate <= 0)
                {
                    particleLength = particleSystem.startDelay + particleSystem.startLifetime;
                }
                else
                {
                    particleLength = particleSystem.startDelay + Mathf.Max(particleSystem.duration, particleSystem.startLifetime);
                }
                if (particleLength > length)
                    length = particleLength;
            }
        }
        return length;
    }
}
