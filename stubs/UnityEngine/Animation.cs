// Stands in for the Unity engine's legacy Animation, AnimationState and AnimationClip (states keep time; no curves are sampled).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class AnimationClip : Object
    {
        // The engine reads the length from the imported curves; a clip made here is 1 s long unless set.
        public float length { get; set; } = 1f;
    }

    [Serializable]
    public class AnimationState
    {
        public string name { get; set; }
        public AnimationClip clip { get; internal set; }
        public bool enabled { get; set; }
        public float time { get; set; }
        public float length => clip != null ? clip.length : 0f;
        public float normalizedTime { get => length > 0f ? time / length : 0f; set => time = value * length; }
    }

    public class Animation : Behaviour
    {
        List<AnimationState> m_states = new List<AnimationState>();
        AnimationClip m_clip;

        // The default clip; it is also one of the states.
        public AnimationClip clip
        {
            get => m_clip;
            set { m_clip = value; if (value != null && this[value.name] == null) AddClip(value, value.name); }
        }
        public AnimationState this[string name] => m_states.Find(s => s.name == name);
        public bool isPlaying => m_states.Exists(s => s.enabled);
        public bool IsPlaying(string name) => this[name]?.enabled == true;

        public void AddClip(AnimationClip clip, string newName)
        {
            var s = this[newName];
            if (s == null) m_states.Add(s = new AnimationState { name = newName });
            s.clip = clip;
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
            state.enabled = true;
            return true;
        }

        public void Stop() { foreach (var s in m_states) Stop(s); }
        public void Stop(string name) { var s = this[name]; if (s != null) Stop(s); }
        static void Stop(AnimationState s) { s.enabled = false; s.time = 0f; }

        public void Rewind() { foreach (var s in m_states) s.time = 0f; }

        // A state plays once and stops at its end.
        internal override void EngineUpdate()
        {
            foreach (var s in m_states)
                if (s.enabled && (s.time += Time.deltaTime) >= s.length) Stop(s);
        }
    }
}
