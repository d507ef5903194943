// Stand-in for NGUI's input side: UICamera (the touch state, which the host sets before it sends
// OnPress/OnClick/OnDrag... with SendMessage), the scroll view, its scroll bar and drag area, and
// UIPlaySound (plays its clip when clicked).
using UnityEngine;

public class UICamera : MonoBehaviour
{
    public class MouseOrTouch
    {
        public Vector2 totalDelta;
    }

    public static MouseOrTouch currentTouch;
    public static GameObject hoveredObject;
    public static GameObject fallThrough;

    public static bool isOverUI { get { return hoveredObject != null && hoveredObject != fallThrough; } }
}

// value runs from 0 (start) to 1 (end); the scroll view that uses this bar follows it.
public class UIScrollBar : MonoBehaviour
{
    float mValue;
    public float value { get { return mValue; } set { mValue = Mathf.Clamp01(value); } }
}

// Its transform sits verticalScrollBar.value * scrollHeight above where it started; each frame it
// follows a changed bar value.
public class UIScrollView : MonoBehaviour
{
    public UIScrollBar verticalScrollBar;
    public float scrollHeight;
    Vector3 mStart;
    bool mHasStart;
    float mShown;

    Vector3 StartPos()
    {
        if (!mHasStart) { mStart = transform.localPosition; mHasStart = true; }
        return mStart;
    }

    void Awake() { StartPos(); }

    void Update()
    {
        if (verticalScrollBar == null || verticalScrollBar.value == mShown) return;
        mShown = verticalScrollBar.value;
        Vector3 p = StartPos();
        p.y += mShown * scrollHeight;
        transform.localPosition = p;
    }

    public void ResetPosition()
    {
        transform.localPosition = StartPos();
        mShown = 0f;
        if (verticalScrollBar != null) verticalScrollBar.value = 0f;
    }

    public void UpdateScrollbars(bool recalculateBounds)
    {
        if (verticalScrollBar == null || scrollHeight <= 0f) return;
        verticalScrollBar.value = (transform.localPosition.y - StartPos().y) / scrollHeight;
        mShown = verticalScrollBar.value;
    }

    internal void Drag(float dy)
    {
        Vector3 s = StartPos();
        Vector3 p = transform.localPosition;
        p.y = Mathf.Clamp(p.y + dy, s.y, s.y + Mathf.Max(0f, scrollHeight));
        transform.localPosition = p;
        UpdateScrollbars(false);
    }
}

// A drag on this object's collider scrolls scrollView, while the component is enabled.
public class UIDragScrollView : MonoBehaviour
{
    public UIScrollView scrollView;

    void OnDrag(Vector2 delta)
    {
        if (enabled && scrollView != null) scrollView.Drag(delta.y);
    }
}

public class UIPlaySound : MonoBehaviour
{
    public AudioClip audioClip;

    void OnClick()
    {
        float v = NGUITools.soundVolume;
        if (!enabled || audioClip == null || v <= 0.01f) return;
        AudioSource src = (AudioSource)GetComponent(typeof(AudioSource));
        if (src == null) src = (AudioSource)gameObject.AddComponent(typeof(AudioSource));
        src.clip = audioClip;
        src.volume = v;
        src.Play();
    }
}
