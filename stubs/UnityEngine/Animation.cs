// Stands in for the Unity engine's legacy Animation, AnimationState, AnimationClip and WrapMode (states keep time; no curves are sampled).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public enum WrapMode { Default = 0, Once = 1, Loop = 2, PingPong = 4, ClampForever = 8 }

    public class AnimationClip : Object
    {
        // The engine reads the length from the imported curves; a clip made here is 1 s long unless set.
        public float length { get; set; } = 1f;
        public WrapMode wrapMode { get; set; }
    }

    [Serializable]
    public class AnimationState
    {
        internal float m_fadeTo, m_fadeSpeed;
        public string name { get; set; }
        public AnimationClip clip { get; internal set; }
        public bool enabled { get; set; }
        public float time { get; set; }
        public float speed { get; set; } = 1f;
        public float weight { get; set; }
        public WrapMode wrapMode { get; set; }
        public float length => clip != null ? clip.length : 0f;
        public float normalizedTime { get => length > 0f ? time / length : 0f; set => time = value * length; }
    }

    public class Animation : Behaviour
    {
        List<AnimationState> m_states = new List<AnimationState>();
        AnimationClip m_clip;
        WrapMode m_wrap;

        // The default clip; it is also one of the states.
        public AnimationClip clip
        {
            get => m_clip;
            set { m_clip = value; if (value != null && this[value.name] == null) AddClip(value, value.name); }
        }
        public WrapMode wrapMode { get => m_wrap; set { m_wrap = value; foreach (var s in m_states) s.wrapMode = value; } }
        public AnimationState this[string name] => m_states.Find(s => s.name == name);
        public bool isPlaying => m_states.Exists(s => s.enabled);
        public bool IsPlaying(string name) => this[name]?.enabled == true;

        public void AddClip(AnimationClip clip, string newName)
        {
            var s = this[newName];
            if (s == null) m_states.Add(s = new AnimationState { name = newName });
            s.clip = clip;
            s.wrapMode = clip.wrapMode != WrapMode.Default ? clip.wrapMode : m_wrap;
        }

        public bool Play() => m_clip != null && Play(m_clip.name);
        // Stops every other state; a state already playing carries on from its time.
        public bool Play(string animation)
        {
            var state = this[animation];
            if (state == null)
            {
                Debug.LogWarning("The animation state " + animation + " could not be played because it couldn't be found!");
                return false;
            }
            foreach (var s in m_states) if (s != state) Stop(s);
            state.enabled = true; state.weight = 1f; state.m_fadeSpeed = 0f;
            return true;
        }

        // Fades the state in and the others out over fadeLength seconds.
        public void CrossFade(string animation, float fadeLength = 0.3f)
        {
            var state = this[animation];
            if (state == null || fadeLength <= 0f) { Play(animation); return; }
            float speed = 1f / fadeLength;
            foreach (var s in m_states)
                if (s.enabled) { s.m_fadeTo = s == state ? 1f : 0f; s.m_fadeSpeed = speed; }
            if (!state.enabled) { state.enabled = true; state.weight = 0f; state.m_fadeTo = 1f; state.m_fadeSpeed = speed; }
        }

        public void Stop() { foreach (var s in m_states) Stop(s); }
        public void Stop(string name) { var s = this[name]; if (s != null) Stop(s); }
        static void Stop(AnimationState s) { s.enabled = false; s.time = 0f; s.weight = 0f; s.m_fadeSpeed = 0f; }

        public void Rewind() { foreach (var s in m_states) s.time = 0f; }

        // Once (and Default) states stop at their end; Loop, PingPong and ClampForever keep playing.
        internal override void EngineUpdate()
        {
            float dt = Time.deltaTime;
            foreach (var s in m_states)
            {
                if (!s.enabled) continue;
                s.time += dt * s.speed;
                if (s.m_fadeSpeed > 0f)
                {
                    s.weight = Mathf.Clamp01(s.weight + Math.Sign(s.m_fadeTo - s.weight) * Math.Min(Math.Abs(s.m_fadeTo - s.weight), s.m_fadeSpeed * dt));
                    if (s.weight == s.m_fadeTo) { s.m_fadeSpeed = 0f; if (s.weight == 0f) { Stop(s); continue; } }
                }
                bool once = s.wrapMode == WrapMode.Once || s.wrapMode == WrapMode.Default;
                if (once && (s.speed >= 0f ? s.time >= s.length : s.time <= 0f)) Stop(s);
            }
        }
    }
}
