/*
 * On start and on each enable, shows the localized "High" or "Low" text that matches
 * GUI_Control.quality.
 */
using Boo.Lang.Runtime;
using System;
using UnityEngine;
using Debug = UnityEngine.Debug;
using UnityScript.Lang;
using Boo.Lang;

[Serializable]
public class GUI_QualitySwitch : MonoBehaviour
{
    public GUI_QualitySwitch()
    {
    }

    public virtual void Start()
    {
        this.QualitySwitch();
    }

    public virtual void OnEnable()
    {
        this.QualitySwitch();
    }

    public virtual void QualitySwitch()
    {
        // Any other quality value leaves the label text unchanged. The text comes from
        // GUI_LabelReader.labels, so the labels must be loaded first.
        if (GUI_Control.quality == "High")
        {
            ((UILabel)this.gameObject.GetComponent(typeof(UILabel))).text = GUI_LabelReader.labels[LabelText.High.GetHashCode()];
        }
        else if (GUI_Control.quality == "Low")
        {
            ((UILabel)this.gameObject.GetComponent(typeof(UILabel))).text = GUI_LabelReader.labels[LabelText.Low.GetHashCode()];
        }
    }

    public virtual void Main()
    {
    }
}
