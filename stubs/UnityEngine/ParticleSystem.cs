// Stands in for the Unity engine's ParticleSystem: counts particles born at emissionRate that live startLifetime seconds.
using System.Collections.Generic;

namespace UnityEngine
{
    public class ParticleSystem : Component
    {
        List<float> m_ages = new List<float>();
        float m_due;
        bool m_playing;
        int m_lastFrame = -2;

        public bool playOnAwake { get; set; } = true;
        public bool enableEmission { get; set; } = true;
        public float emissionRate { get; set; } = 10f;
        public float startLifetime { get; set; } = 5f;
        public int particleCount => m_ages.Count;
        public bool isPlaying => m_playing;

        public void Play() => m_playing = true;
        // Emission ends; the living particles finish their lifetime.
        public void Stop() => m_playing = false;
        public void Clear() { m_ages.Clear(); m_due = 0f; }

        internal override void EngineUpdate()
        {
            // Not updated last frame: the object has just become active, which starts a play-on-awake system afresh.
            if (m_lastFrame != Time.frameCount - 1) { Clear(); if (playOnAwake) Play(); }
            m_lastFrame = Time.frameCount;
            float dt = Time.deltaTime;
            for (int i = m_ages.Count - 1; i >= 0; i--)
                if ((m_ages[i] += dt) >= startLifetime) m_ages.RemoveAt(i);
            if (!m_playing || !enableEmission) return;
            for (m_due += emissionRate * dt; m_due >= 1f; m_due -= 1f) m_ages.Add(0f);
        }
    }
}
