/*
 * Dims or restores an sfx or music button to match its on/off stat in UberManager.stats. Update
 * polls the stat each frame but re-tints only when the value differs from the last one stored.
 * CheckColor waits two frames and then applies the tint whatever the stored value. A stat of -1
 * gives half alpha, and any other value full white. If both flags are set, sfx wins.
 */
using Boo.Lang.Runtime;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Object = UnityEngine.Object;
using Debug = UnityEngine.Debug;
using UnityScript.Lang;
using Boo.Lang;

[Serializable]
public class GUI_SoundButtons : MonoBehaviour
{
    public bool sfx;
    public bool music;
    /// <summary>
    /// Starts at 0, so no tint is applied by Update until the stat differs from 0.
    /// </summary>
    public int sfxStateWas;
    public int musicStateWas;
    public GUI_SoundButtons()
    {
    }

    public virtual void Start()
    {
    }

    public virtual void Update()
    {
        if (this.sfx)
        {
            // Example: a stored value of 1 and a stat of -1 trigger one switch to alpha 0.5; later
            // frames with -1 change nothing.
            if (this.sfxStateWas != (int)UberManager.stats[Stat.sfxOn.GetHashCode()])
            {
                if (UberManager.stats[Stat.sfxOn.GetHashCode()] == -1)
                {
                    this.SetColor(new Color(1, 1, 1, 0.5f));
                }
                else
                {
                    this.SetColor(new Color(1, 1, 1, 1));
                }
            }
            // Stored every frame, so a change causes one re-tint only.
            this.sfxStateWas = (int)UberManager.stats[Stat.sfxOn.GetHashCode()];
        }
        else if (this.music)
        {
            if (this.musicStateWas != (int)UberManager.stats[Stat.musicOn.GetHashCode()])
            {
                if (UberManager.stats[Stat.musicOn.GetHashCode()] == -1)
                {
                    this.SetColor(new Color(1, 1, 1, 0.5f));
                }
                else
                {
                    this.SetColor(new Color(1, 1, 1, 1));
                }
            }
            this.musicStateWas = (int)UberManager.stats[Stat.musicOn.GetHashCode()];
        }
    }

    public virtual void SetColor(Color toColor)
    {
        ((UIWidget)this.gameObject.GetComponent(typeof(UIWidget))).color = toColor;
    }

    public virtual void UpdateColor()
    {
    }

    /// <summary>
    /// Starts the delayed check as a coroutine.
    /// </summary>
    public virtual void UpdateColorOnFinished()
    {
        this.StartCoroutine(this.CheckColor());
    }

    public virtual IEnumerator CheckColor()
    {
        // Two frames pass before the stat is read.
        yield return null;
        yield return null;
        // Both stored values are refreshed here before the branches, so the next Update sees no
        // change.
        this.sfxStateWas = (int)UberManager.stats[Stat.sfxOn.GetHashCode()];
        this.musicStateWas = (int)UberManager.stats[Stat.musicOn.GetHashCode()];
        if (this.sfx)
        {
            if (UberManager.stats[Stat.sfxOn.GetHashCode()] == -1)
            {
                this.SetColor(new Color(1, 1, 1, 0.5f));
            }
            else
            {
                this.SetColor(new Color(1, 1, 1, 1));
            }
            this.sfxStateWas = (int)UberManager.stats[Stat.sfxOn.GetHashCode()];
        }
        else if (this.music)
        {
            if (UberManager.stats[Stat.musicOn.GetHashCode()] == -1)
            {
                this.SetColor(new Color(1, 1, 1, 0.5f));
            }
            else
            {
                this.SetColor(new Color(1, 1, 1, 1));
            }
            this.musicStateWas = (int)UberManager.stats[Stat.musicOn.GetHashCode()];
        }
        yield break;
    }

    public virtual void Main()
    {
    }
}
