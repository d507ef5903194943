/*
 * Points this hand's position tween between entries of GUI_Control.guiBugs, read from the UI Root
 * object. When verticalHand is assigned, the hand travels along x from guiBugs[0] to guiBugs[4].
 * When horizontalHand is assigned, it travels along y from guiBugs[4] to guiBugs[14]. SwitchHands
 * then hands over to the other hand object.
 */
using System;
using UnityEngine;

[Serializable]
public class GUI_StorageTut : MonoBehaviour
{
    public GameObject verticalHand;
    public GameObject horizontalHand;

    public virtual void OnEnable()
    {
        GUI_Control guiControl = (GUI_Control) GameObject.Find("UI Root").GetComponent(typeof (GUI_Control));
        // Unity objects test false when unassigned. If both hands are assigned, the horizontal
        // settings overwrite the vertical ones. guiBugs needs at least 5 entries for this branch
        // and 15 for the horizontal one.
        if (this.verticalHand)
        {
            // World positions are converted into the parent's local space, the same space as this
            // object's local position.
            Vector3 fromPos = this.transform.parent.InverseTransformPoint(guiControl.guiBugs[0].transform.position);
            Vector3 toPos = this.transform.parent.InverseTransformPoint(guiControl.guiBugs[4].transform.position);
            ((TweenPosition) this.gameObject.GetComponent(typeof (TweenPosition))).from.x = fromPos.x;
            ((TweenPosition) this.gameObject.GetComponent(typeof (TweenPosition))).from.y = fromPos.y;
            ((TweenPosition) this.gameObject.GetComponent(typeof (TweenPosition))).to.x = toPos.x;
            ((TweenPosition) this.gameObject.GetComponent(typeof (TweenPosition))).to.y = fromPos.y;
        }
        if (this.horizontalHand)
        {
            Vector3 fromPos = this.transform.parent.InverseTransformPoint(guiControl.guiBugs[4].transform.position);
            Vector3 toPos = this.transform.parent.InverseTransformPoint(guiControl.guiBugs[14].transform.position);
            ((TweenPosition) this.gameObject.GetComponent(typeof (TweenPosition))).from.x = fromPos.x;
            ((TweenPosition) this.gameObject.GetComponent(typeof (TweenPosition))).from.y = fromPos.y;
            ((TweenPosition) this.gameObject.GetComponent(typeof (TweenPosition))).to.x = fromPos.x;
            ((TweenPosition) this.gameObject.GetComponent(typeof (TweenPosition))).to.y = toPos.y;
        }
    }

    public virtual void SwitchHands()
    {
        // Activates the other hand and restarts its tween from the start before deactivating this
        // hand.
        if (this.verticalHand)
        {
            this.verticalHand.SetActive(true);
            ((TweenPosition) this.verticalHand.GetComponent(typeof (TweenPosition))).ResetToBeginning();
            ((TweenPosition) this.verticalHand.GetComponent(typeof (TweenPosition))).Play(true);
            this.gameObject.SetActive(false);
        }
        if (!this.horizontalHand)
            return;
        this.horizontalHand.SetActive(true);
        ((TweenPosition) this.horizontalHand.GetComponent(typeof (TweenPosition))).ResetToBeginning();
        ((TweenPosition) this.horizontalHand.GetComponent(typeof (TweenPosition))).Play(true);
        this.gameObject.SetActive(false);
    }
}
