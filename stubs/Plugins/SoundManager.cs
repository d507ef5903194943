// Stand-in for the SoundManagerPro audio plug-in: clips come from Resources; one-shot effects play
// on AudioSources of a "SoundManager" object, others on the object given. muteSFX stops and
// silences the effects and the NGUI button sounds; Pause/UnPause hold and resume the effects
// it started.
using System.Collections.Generic;
using UnityEngine;

public static class SoundManager
{
    static readonly List<AudioSource> mUsed = new List<AudioSource>(), mPaused = new List<AudioSource>();
    static bool mMuted;
    static GameObject mHolder;

    public static bool muteSFX
    {
        get { return mMuted; }
        set
        {
            mMuted = value;
            // Besides muting, the setter also drives NGUI's click volume, so UIPlaySound goes
            // silent too; SoundManagerPro itself has no tie to NGUI.
            NGUITools.soundVolume = value ? 0f : 1f;
            if (value) foreach (AudioSource s in mUsed) if (s != null) s.Stop();
        }
    }

    public static AudioClip Load(string clipname)
    {
        AudioClip clip = Resources.Load(clipname) as AudioClip;
        if (clip == null) Debug.LogWarning("SoundManager: no clip " + clipname);
        return clip;
    }

    public static AudioSource PlaySFX(AudioClip clip, float volume, float pitch)
    {
        if (mHolder == null) mHolder = new GameObject("SoundManager");
        AudioSource src = null;
        foreach (AudioSource s in mHolder.GetComponents<AudioSource>())
            if (!s.isPlaying && !mPaused.Contains(s)) src = s;
        if (src == null) src = (AudioSource)mHolder.AddComponent(typeof(AudioSource));
        return Play(src, clip, false, volume, pitch);
    }

    public static AudioSource PlaySFX(GameObject gO, AudioClip clip, bool looping, float volume, float pitch)
    {
        AudioSource src = (AudioSource)gO.GetComponent(typeof(AudioSource));
        if (src == null) src = (AudioSource)gO.AddComponent(typeof(AudioSource));
        return Play(src, clip, looping, volume, pitch);
    }

    static AudioSource Play(AudioSource src, AudioClip clip, bool looping, float volume, float pitch)
    {
        if (clip == null || mMuted) return null;
        src.clip = clip;
        src.loop = looping;
        src.volume = volume;
        src.pitch = pitch;
        src.Play();
        if (!mUsed.Contains(src)) mUsed.Add(src);
        return src;
    }

    public static void StopSFXObject(GameObject gO)
    {
        AudioSource src = (AudioSource)gO.GetComponent(typeof(AudioSource));
        if (src != null) src.Stop();
    }

    public static void Pause()
    {
        mUsed.RemoveAll(s => s == null);
        foreach (AudioSource s in mUsed)
            if (s.isPlaying) { s.Pause(); mPaused.Add(s); }
    }

    public static void UnPause()
    {
        foreach (AudioSource s in mPaused)
            if (s != null) s.Play();
        mPaused.Clear();
    }
}
