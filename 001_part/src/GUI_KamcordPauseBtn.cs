/*
 * Tints the UIWidget on this object through SetColor, and sends both enabling the object and the
 * UpdateColorOnFinished callback into the one CheckColor hook.
 */
using Boo.Lang.Runtime;
using System;
using UnityEngine;
using Object = UnityEngine.Object;
using Debug = UnityEngine.Debug;
using UnityScript.Lang;
using Boo.Lang;

[Serializable]
public class GUI_KamcordPauseBtn : MonoBehaviour
{
    private bool kamcordStateWas;
    public GUI_KamcordPauseBtn()
    {
    }

    public virtual void OnEnable()
    {
        this.CheckColor();
    }

    public virtual void Update()
    {
    }

    /// <summary>
    /// Looks up the UIWidget on every call instead of caching it, so the GameObject must carry one
    /// or the color assignment throws.
    /// </summary>
    public virtual void SetColor(Color toColor)
    {
        ((UIWidget)this.gameObject.GetComponent(typeof(UIWidget))).color = toColor;
    }

    public virtual void UpdateColorOnFinished()
    {
        this.CheckColor();
    }

    public virtual void CheckColor()
    {
    }

    public virtual void Main()
    {
    }
}
