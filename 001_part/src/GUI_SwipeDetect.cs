/*
 * Turns a drag into a one-shot swipe command. The SetSwipeDetector coroutine arms the collider,
 * stores a direction and a target event, and lowers Statics.GUI_Controllable while it waits up to
 * 4 seconds of RealTime. The drag handlers decide whether a matching swipe happened; if so,
 * Execute passes the stored target to GUI_Control.WaitAndExecute. Either outcome sets breakTimer,
 * after which the counter is restored, and "Back" is sent to UI Root if this object is still
 * active.
 */
using System;
using System.Collections;
using UnityEngine;

[Serializable]
public class GUI_SwipeDetect : MonoBehaviour
{
    private int swipeDirection;
    private string receiverGo;
    private string eventToExecute;
    private int argument;
    private bool registerSwipe;
    private bool cancelDrag;
    private bool doExecute;
    private bool breakTimer;

    public virtual void OnDragStart()
    {
        this.registerSwipe = false;
        this.cancelDrag = false;
        this.doExecute = false;
    }

    public virtual void OnDrag()
    {
        if (UICamera.currentTouch == null)
            return;
        // Deltas are fractions of the screen, so a drag under 16% on both axes (for example 0.1 by
        // 0.1) does not count as a swipe.
        float deltaX = UICamera.currentTouch.totalDelta.x / (Screen.width * 1f);
        float deltaY = UICamera.currentTouch.totalDelta.y / (Screen.height * 1f);
        if (Mathf.Abs(deltaX) < 0.16f && Mathf.Abs(deltaY) < 0.16f)
            return;
        this.registerSwipe = true;
        // A drag is cancelled as too diagonal when one axis moves at least 0.1 and the other
        // reaches 0.05 plus half of it. For example, dx = 0.2 cancels once |dy| reaches 0.15, and
        // the cancel then holds until the next OnDragStart.
        if (Mathf.Abs(deltaX) >= 0.1f && Mathf.Abs(deltaY) >= 0.05f + Mathf.Abs(deltaX) * 10f * 0.05f || Mathf.Abs(deltaY) >= 0.1f && Mathf.Abs(deltaX) >= 0.05f + Mathf.Abs(deltaY) * 10f * 0.05f)
            this.cancelDrag = true;
    }

    public virtual void OnDragEnd()
    {
        // The collider is disabled on every drag end, so only one swipe is read per arming.
        this.collider.enabled = false;
        if (this.registerSwipe && !this.cancelDrag)
        {
            float deltaX = UICamera.currentTouch.totalDelta.x / (Screen.width * 1f);
            float deltaY = UICamera.currentTouch.totalDelta.y / (Screen.height * 1f);
            Vector2 delta = new Vector2(deltaX, deltaY);
            Debug.Log("Delta: " + delta + ", swipeDir: " + this.swipeDirection);
            // Direction codes: 2 needs positive x, 1 negative x, 3 positive y and 4 negative y,
            // with that axis dominant. Any other result ends the wait without executing.
            if (Mathf.Sign(deltaX) > 0f && Mathf.Abs(deltaX) > Mathf.Abs(deltaY) && this.swipeDirection == 2)
                this.Execute();
            else if (Mathf.Sign(deltaX) < 0f && Mathf.Abs(deltaX) > Mathf.Abs(deltaY) && this.swipeDirection == 1)
                this.Execute();
            else if (Mathf.Sign(deltaY) > 0f && Mathf.Abs(deltaY) > Mathf.Abs(deltaX) && this.swipeDirection == 3)
                this.Execute();
            else if (Mathf.Sign(deltaY) < 0f && Mathf.Abs(deltaY) > Mathf.Abs(deltaX) && this.swipeDirection == 4)
                this.Execute();
            else
                this.breakTimer = true;
        }
        else
            this.breakTimer = true;
    }

    public virtual void Execute()
    {
        this.doExecute = true;
        this.breakTimer = true;
        ((GUI_Control) GameObject.Find("UI Root").GetComponent(typeof (GUI_Control))).WaitAndExecute(this.receiverGo, this.eventToExecute, this.argument);
    }

    public virtual IEnumerator SetSwipeDetector(int direction, string receiverGoIn, string executeEvent, int argumentIn)
    {
        this.collider.enabled = true;
        this.breakTimer = false;
        this.swipeDirection = direction;
        this.receiverGo = receiverGoIn;
        this.eventToExecute = executeEvent;
        this.argument = argumentIn;
        --Statics.GUI_Controllable;
        float timer = 4f;
        // The loop also ends when the object is deactivated, and in that case Back is not sent.
        while (!this.breakTimer && timer > 0f && this.gameObject.activeInHierarchy)
        {
            timer -= RealTime.deltaTime;
            yield return null;
        }
        ++Statics.GUI_Controllable;
        if (this.gameObject.activeInHierarchy)
            GameObject.Find("UI Root").SendMessage("Back");
    }
}
