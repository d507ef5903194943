/*
 * Switches the storage label's scale and colour tweens on only while the caught-species count has
 * reached Statics.storageLimit. Otherwise it snaps them to their start and stops them. This check
 * runs on every enable, and CheckBackLater separately shows the check-back note.
 */
using System;
using UnityEngine;

[Serializable]
public class GUI_StorageLabel : MonoBehaviour
{
    public UITweener myTweenScale;
    public UITweener myTweenColor;
    public UISprite btnSprite;
    public GameObject checkBackLtr;

    public virtual void CheckBackLater()
    {
        this.checkBackLtr.SetActive(true);
        ((UIPlayTween) this.checkBackLtr.GetComponent(typeof (UIPlayTween))).Play(true);
    }

    public virtual void OnEnable()
    {
        this.UpdateLimitAnimations();
    }

    public virtual void UpdateLimitAnimations()
    {
        // With a limit of 10, nine caught species leave the tweens at rest, while ten or more
        // start them.
        if (UberManager.caughtSpecies.Count < Statics.storageLimit)
        {
            this.myTweenScale = (UITweener) this.gameObject.GetComponent(typeof (TweenScale));
            this.myTweenColor = (UITweener) this.gameObject.GetComponent(typeof (TweenColor));
            // Sampling at 0 before disabling keeps the label from stopping partway through an
            // animation.
            this.myTweenScale.Sample(0.0f, true);
            this.myTweenColor.Sample(0.0f, true);
            this.myTweenScale.enabled = false;
            this.myTweenColor.enabled = false;
        }
        else
        {
            if (UberManager.caughtSpecies.Count < Statics.storageLimit)
                return;
            ((TweenScale) this.gameObject.GetComponent(typeof (TweenScale))).enabled = true;
            ((TweenColor) this.gameObject.GetComponent(typeof (TweenColor))).enabled = true;
        }
    }

    public virtual void OnDisable()
    {
    }
}
