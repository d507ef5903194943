// Stand-in for NGUI's tweening: UITweener and the position/scale/alpha/colour tweens, UIPlayTween
// and AnimationOrTween.DisableCondition. An enabled tweener advances in its Update each frame
// in unscaled time and turns itself off when a Once tween reaches its end.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace AnimationOrTween
{
    public enum DisableCondition { DisableAfterReverse = -1, DoNotDisable = 0 }
}

public abstract class UITweener : MonoBehaviour
{
    public enum Style { Once, PingPong }

    public Style style;
    public float duration = 1f;
    public int tweenGroup;

    float mFactor, mDir = 1f;
    internal event Action<UITweener> Finished;

    void Update()
    {
        // Time always comes from RealTime here, unlike NGUI's tweener, which has an
        // ignoreTimeScale switch and uses Time.deltaTime when it is off.
        mFactor += (duration > 0f ? RealTime.deltaTime / duration : 1f) * mDir;
        if (style == Style.PingPong)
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
        enabled = true;
    }

    public void PlayForward() { Play(true); }

    public void ResetToBeginning()
    {
        mFactor = mDir < 0f ? 1f : 0f;
        Sample(mFactor, false);
    }

    /// <summary>
    /// isFinished is ignored and the raw factor goes straight to OnUpdate, so every tween here is
    /// linear, unlike NGUI, whose Sample first runs the factor through the tweener's animation
    /// curve and easing method.
    /// </summary>
    public void Sample(float factor, bool isFinished) { OnUpdate(factor); }

    protected abstract void OnUpdate(float v);
}

public class TweenPosition : UITweener
{
    public Vector3 from, to;
    protected override void OnUpdate(float v) { transform.localPosition = Vector3.Lerp(from, to, v); }
}

public class TweenScale : UITweener
{
    public Vector3 from = Vector3.one, to = Vector3.one;
    protected override void OnUpdate(float v) { transform.localScale = Vector3.Lerp(from, to, v); }
}

public class TweenAlpha : UITweener
{
    public float from = 1f, to = 1f;
    protected override void OnUpdate(float v)
    {
        UIWidget w = (UIWidget)GetComponent(typeof(UIWidget));
        if (w != null) w.color.a = Mathf.Lerp(from, to, v);
    }
}

public class TweenColor : UITweener
{
    public Color from = Color.white, to = Color.white;
    protected override void OnUpdate(float v)
    {
        UIWidget w = (UIWidget)GetComponent(typeof(UIWidget));
        if (w != null) w.color = new Color(Mathf.Lerp(from.r, to.r, v), Mathf.Lerp(from.g, to.g, v), Mathf.Lerp(from.b, to.b, v), Mathf.Lerp(from.a, to.a, v));
    }
}

// Plays the tweeners of tweenGroup on its object, and on its children when includeChildren; when
// a reverse play has ended on all of them, DisableAfterReverse deactivates the object.
public class UIPlayTween : MonoBehaviour
{
    public int tweenGroup;
    public bool includeChildren;
    public AnimationOrTween.DisableCondition disableWhenFinished;

    readonly List<UITweener> mRunning = new List<UITweener>();
    bool mForward;

    public void Play(bool forward)
    {
        gameObject.SetActive(true);
        foreach (UITweener tw in mRunning) tw.Finished -= OnTweenFinished;
        mRunning.Clear();
        mForward = forward;
        List<UITweener> found = new List<UITweener>();
        Collect(transform, found);
        foreach (UITweener tw in found)
        {
            if (tw.tweenGroup != tweenGroup || !tw.gameObject.activeInHierarchy) continue;
            mRunning.Add(tw);
            tw.Finished += OnTweenFinished;
            tw.Play(forward);
        }
        if (mRunning.Count == 0) OnAllFinished();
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
        if (mRunning.Remove(tw) && mRunning.Count == 0) OnAllFinished();
    }

    void OnAllFinished()
    {
        if (disableWhenFinished == AnimationOrTween.DisableCondition.DisableAfterReverse && !mForward) gameObject.SetActive(false);
    }
}
