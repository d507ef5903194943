// Stand-in for NGUI's tweening: UITweener and the position/scale/alpha/colour tweens, UIPlayTween
// and AnimationOrTween.DisableCondition. An enabled tweener advances in its Update each frame
// (unscaled time when ignoreTimeScale) and turns itself off when a Once tween reaches its end.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace AnimationOrTween
{
    public enum DisableCondition { DisableAfterReverse = -1, DoNotDisable = 0, DisableAfterForward = 1 }
}

public abstract class UITweener : MonoBehaviour
{
    public enum Method { Linear, EaseIn, EaseOut, EaseInOut }
    public enum Style { Once, Loop, PingPong }

    public Method method;
    public Style style;
    public float delay;
    public float duration = 1f;
    public bool ignoreTimeScale = true;
    public int tweenGroup;

    float mFactor, mDir = 1f, mDelayLeft;
    bool mStarted;
    internal event Action<UITweener> Finished;

    public float tweenFactor { get { return mFactor; } set { mFactor = Mathf.Clamp01(value); } }

    void Update()
    {
        float dt = ignoreTimeScale ? RealTime.deltaTime : Time.deltaTime;
        if (!mStarted)
        {
            mStarted = true;
            mDelayLeft = delay;
        }
        if (mDelayLeft > 0f)
        {
            mDelayLeft -= dt;
            return;
        }
        mFactor += (duration > 0f ? dt / duration : 1f) * mDir;
        if (style == Style.Loop)
        {
            if (mFactor > 1f || mFactor < 0f) mFactor -= Mathf.Floor(mFactor);
        }
        else if (style == Style.PingPong)
        {
            if (mFactor > 1f) { mFactor = 2f - mFactor; mDir = -mDir; }
            else if (mFactor < 0f) { mFactor = -mFactor; mDir = -mDir; }
        }
        else if (mFactor > 1f || mFactor < 0f)
        {
            mFactor = Mathf.Clamp01(mFactor);
            Sample(mFactor, true);
            enabled = false;
            if (Finished != null) Finished(this);
            return;
        }
        Sample(mFactor, false);
    }

    public void Play(bool forward)
    {
        mDir = forward ? 1f : -1f;
        mStarted = false;
        enabled = true;
    }

    public void PlayForward() { Play(true); }
    public void PlayReverse() { Play(false); }

    public void ResetToBeginning()
    {
        mStarted = false;
        mFactor = mDir < 0f ? 1f : 0f;
        Sample(mFactor, false);
    }

    public void Sample(float factor, bool isFinished)
    {
        float v = Mathf.Clamp01(factor);
        const float halfPi = (float)(Math.PI / 2);
        if (method == Method.EaseIn) v = 1f - (float)Math.Sin(halfPi * (1f - v));
        else if (method == Method.EaseOut) v = (float)Math.Sin(halfPi * v);
        else if (method == Method.EaseInOut) v = v - (float)Math.Sin(4f * halfPi * v) / (4f * halfPi);
        OnUpdate(v, isFinished);
    }

    protected abstract void OnUpdate(float v, bool isFinished);

    protected static float Lerp(float a, float b, float t) { return a + (b - a) * t; }
    protected static Vector3 Lerp(Vector3 a, Vector3 b, float t)
    {
        return new Vector3(Lerp(a.x, b.x, t), Lerp(a.y, b.y, t), Lerp(a.z, b.z, t));
    }
}

public class TweenPosition : UITweener
{
    public Vector3 from, to;
    protected override void OnUpdate(float v, bool isFinished) { transform.localPosition = Lerp(from, to, v); }
}

public class TweenScale : UITweener
{
    public Vector3 from = Vector3.one, to = Vector3.one;
    protected override void OnUpdate(float v, bool isFinished) { transform.localScale = Lerp(from, to, v); }
}

public class TweenAlpha : UITweener
{
    public float from = 1f, to = 1f;
    protected override void OnUpdate(float v, bool isFinished)
    {
        UIWidget w = (UIWidget)GetComponent(typeof(UIWidget));
        if (w != null) w.color.a = Lerp(from, to, v);
    }
}

public class TweenColor : UITweener
{
    public Color from = Color.white, to = Color.white;
    protected override void OnUpdate(float v, bool isFinished)
    {
        UIWidget w = (UIWidget)GetComponent(typeof(UIWidget));
        if (w != null) w.color = new Color(Lerp(from.r, to.r, v), Lerp(from.g, to.g, v), Lerp(from.b, to.b, v), Lerp(from.a, to.a, v));
    }
}

// Plays the tweeners of tweenGroup on tweenTarget (its own object when unset), and on its
// children when includeChildren; once they have all ended it deactivates the target if
// disableWhenFinished matches the direction played.
public class UIPlayTween : MonoBehaviour
{
    public GameObject tweenTarget;
    public int tweenGroup;
    public bool includeChildren;
    public AnimationOrTween.DisableCondition disableWhenFinished = AnimationOrTween.DisableCondition.DoNotDisable;

    readonly List<UITweener> mRunning = new List<UITweener>();
    bool mForward;

    public void Play(bool forward)
    {
        GameObject go = tweenTarget != null ? tweenTarget : gameObject;
        if (!go.activeSelf) go.SetActive(true);
        foreach (UITweener tw in mRunning) tw.Finished -= OnTweenFinished;
        mRunning.Clear();
        mForward = forward;
        List<UITweener> found = new List<UITweener>();
        Collect(go.transform, found);
        foreach (UITweener tw in found)
        {
            if (tw.tweenGroup != tweenGroup || !tw.gameObject.activeInHierarchy) continue;
            mRunning.Add(tw);
            tw.Finished += OnTweenFinished;
            tw.Play(forward);
        }
        if (mRunning.Count == 0) OnAllFinished(go);
    }

    void Collect(Transform t, List<UITweener> found)
    {
        found.AddRange(t.gameObject.GetComponents<UITweener>());
        if (!includeChildren) return;
        foreach (Transform child in t) Collect(child, found);
    }

    void OnTweenFinished(UITweener tw)
    {
        tw.Finished -= OnTweenFinished;
        if (mRunning.Remove(tw) && mRunning.Count == 0) OnAllFinished(tweenTarget != null ? tweenTarget : gameObject);
    }

    void OnAllFinished(GameObject go)
    {
        if (disableWhenFinished == AnimationOrTween.DisableCondition.DisableAfterForward && mForward
            || disableWhenFinished == AnimationOrTween.DisableCondition.DisableAfterReverse && !mForward)
            go.SetActive(false);
    }
}
