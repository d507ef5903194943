/*
 * Shows and hides a storage panel's tutorial pop-ups: two hints moved to a given screen point, and
 * a message box over a dimmer. ShowItemTutMessage lowers Statics.canControl by one and
 * HideItemTutMessage raises it by one. Each returns early depending on whether the message object
 * is active, so the two calls pair up only if the box becomes inactive after hiding.
 */
using System;
using UnityEngine;

[Serializable]
public class GUI_Storage : MonoBehaviour
{
    public GameObject storageTutMessage;
    public GameObject itemLockedTut;
    public GameObject itemGetTut;

    public virtual void ShowItemUnlockTut(Vector3 atPos)
    {
        // Only x and y are copied from atPos, so the hint keeps its own z depth.
        Vector3 tutPos = this.itemLockedTut.transform.position;
        tutPos.x = atPos.x;
        tutPos.y = atPos.y;
        this.itemLockedTut.transform.position = tutPos;
        this.itemLockedTut.SetActive(true);
    }

    public virtual void ShowItemGetTut(Vector3 atPos)
    {
        Vector3 tutPos = this.itemGetTut.transform.position;
        tutPos.x = atPos.x;
        tutPos.y = atPos.y;
        this.itemGetTut.transform.position = tutPos;
        this.itemGetTut.SetActive(true);
    }

    public virtual void HideItemUnlockTut()
    {
        this.itemLockedTut.SetActive(false);
    }

    public virtual void HideItemGetTut()
    {
        this.itemGetTut.SetActive(false);
    }

    public virtual void ShowItemTutMessage(bool isActivated, int bugsToItem)
    {
        // Showing again while the box is active would lower canControl a second time, so the call
        // is ignored.
        if (this.storageTutMessage.activeSelf)
            return;
        --Statics.canControl;
        GameObject dimmer = this.transform.Find("Panel_Storage/Dimmer").gameObject;
        GameObject messageLabel = this.storageTutMessage.transform.Find("Lbl_Message").gameObject;
        if (isActivated)
        {
            ((GUI_Label) messageLabel.GetComponent(typeof (GUI_Label))).label = LabelText.ClearBugs;
            ((GUI_Label) messageLabel.GetComponent(typeof (GUI_Label))).SetText();
            // Once the storage tutorial has been seen, the first message of this kind hides the
            // matching hint and sets its done flag. Later messages skip this step. The stats array
            // is indexed by each enum's underlying value.
            if (UberManager.stats[Stat.doneItemGetTut.GetHashCode()] == 0 && UberManager.stats[Stat.everSeenStorageTutorial.GetHashCode()] == 1)
            {
                this.itemGetTut.SetActive(false);
                UberManager.stats[Stat.doneItemGetTut.GetHashCode()] = 1f;
            }
        }
        else
        {
            ((GUI_Label) messageLabel.GetComponent(typeof (GUI_Label))).label = LabelText.CollectBugs;
            ((GUI_Label) messageLabel.GetComponent(typeof (GUI_Label))).SetText();
            // After the CollectBugs text is set, each "#" becomes the count; for bugsToItem 3 it
            // reads 3.
            this.StartCoroutine(((GUI_Label) messageLabel.GetComponent(typeof (GUI_Label))).Replace("#", bugsToItem.ToString(), true));
            if (UberManager.stats[Stat.doneItemUnlockTut.GetHashCode()] == 0 && UberManager.stats[Stat.everSeenStorageTutorial.GetHashCode()] == 1)
            {
                this.itemLockedTut.SetActive(false);
                UberManager.stats[Stat.doneItemUnlockTut.GetHashCode()] = 1f;
            }
        }
        TweenScale tweenScale = (TweenScale) this.storageTutMessage.GetComponent(typeof (TweenScale));
        // The box scales up from one tenth of its size each time it opens.
        tweenScale.from = new Vector3(0.1f, 0.1f, 0.1f);
        tweenScale.to = new Vector3(1f, 1f, 1f);
        dimmer.SetActive(true);
        this.storageTutMessage.SetActive(true);
        ((UIPlayTween) this.storageTutMessage.GetComponent(typeof (UIPlayTween))).Play(true);
        ((UIPlayTween) dimmer.GetComponent(typeof (UIPlayTween))).Play(true);
    }

    public virtual void HideItemTutMessage()
    {
        if (!this.storageTutMessage.activeSelf)
            return;
        ++Statics.canControl;
        GameObject dimmer = this.transform.Find("Panel_Storage/Dimmer").gameObject;
        if (!this.storageTutMessage.activeSelf)
            return;
        ((UIPlayTween) this.storageTutMessage.GetComponent(typeof (UIPlayTween))).Play(false);
        ((UIPlayTween) dimmer.GetComponent(typeof (UIPlayTween))).Play(false);
    }
}
