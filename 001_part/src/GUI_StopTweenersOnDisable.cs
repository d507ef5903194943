/*
 * Switches off every UITweener on this GameObject whenever the object is disabled, so those tweens
 * are still off when it is enabled again.
 */
using System;
using UnityEngine;

[Serializable]
public class GUI_StopTweenersOnDisable : MonoBehaviour
{
    public virtual void Start()
    {
    }

    public virtual void OnDisable()
    {
        UITweener[] tweeners = null;
        tweeners = this.gameObject.GetComponents<UITweener>();
        for (int index = 0; index < tweeners.Length; ++index)
        {
            tweeners[index].enabled = false;
        }
    }
}
