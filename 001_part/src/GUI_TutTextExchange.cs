/*
 * Each time the object is enabled, except while UberManager.initialization is set, the attached
 * GUI_Label shows the Swipe text and switches to Hold 1.2 seconds later. doingCoroutine stops a
 * second start from running while a swap is under way.
 */
using System;
using System.Collections;
using UnityEngine;

[Serializable]
public class GUI_TutTextExchange : MonoBehaviour
{
    private bool doingCoroutine;

    public virtual void OnEnable()
    {
        // Deactivating the object stops a swap in progress, so the flag starts clear.
        this.doingCoroutine = false;
        if (UberManager.initialization)
            return;
        this.WaitAndChange();
    }

    public virtual void Update()
    {
    }

    public virtual void WaitAndChange()
    {
        // Starting the coroutine by name lets StopCoroutine end it by the same name.
        this.StartCoroutine("WaitAndChangeCoroutine");
    }

    public virtual IEnumerator WaitAndChangeCoroutine()
    {
        if (!this.doingCoroutine)
        {
            this.doingCoroutine = true;
            GUI_Label myLabel = (GUI_Label) this.gameObject.GetComponent(typeof (GUI_Label));
            myLabel.label = LabelText.Swipe;
            myLabel.SetText();
            // WaitForSeconds counts scaled time, so a time scale of zero holds the Swipe text.
            yield return new WaitForSeconds(1.2f);
            myLabel.label = LabelText.Hold;
            myLabel.SetText();
            this.doingCoroutine = false;
        }
    }
}
