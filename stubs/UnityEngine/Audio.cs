// Stands in for the Unity engine's AudioSource and AudioClip: playback position only, no sound.
namespace UnityEngine
{
    public class AudioClip : Object
    {
        // The engine reads the length from the sound file; a clip made here is 1 s long unless set.
        public float length { get; set; } = 1f;
    }

    public class AudioSource : Behaviour
    {
        bool m_playing, m_paused;
        float m_time;

        public AudioClip clip { get; set; }
        public float volume { get; set; } = 1f;
        public float pitch { get; set; } = 1f;
        public bool loop { get; set; }
        public bool isPlaying => m_playing && Live;
        bool Live => enabled && gameObject != null && gameObject.activeInHierarchy;

        // Resumes a paused clip, otherwise starts it from the beginning.
        public void Play()
        {
            if (!Live) { Debug.LogWarning("Can not play a disabled audio source"); return; }
            if (!m_paused) m_time = 0f;
            m_paused = false;
            m_playing = clip != null;
        }
        public void Stop() { m_playing = m_paused = false; m_time = 0f; }
        public void Pause() { if (isPlaying) { m_playing = false; m_paused = true; } }

        internal override void EngineEnabledChanged() { if (!enabled) Stop(); }

        // Sound runs in real time, whatever Time.timeScale is.
        internal override void EngineUpdate()
        {
            if (!m_playing) return;
            m_time += Time.unscaledDeltaTime * System.Math.Abs(pitch);
            float length = clip != null ? clip.length : 0f;
            if (m_time < length) return;
            if (loop && length > 0f) m_time %= length; else Stop();
        }
    }
}
