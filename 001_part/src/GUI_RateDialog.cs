/*
 * Shows the rate prompt each time the dialog is enabled. SayThanks swaps that prompt for the
 * thank-you label.
 */
using Boo.Lang.Runtime;
using System;
using UnityEngine;
using Object = UnityEngine.Object;
using Debug = UnityEngine.Debug;
using UnityScript.Lang;
using Boo.Lang;

[Serializable]
public class GUI_RateDialog : MonoBehaviour
{
    public GameObject rateLbl;
    public GameObject thanxLbl;
    public GUI_RateDialog()
    {
    }

    public virtual void OnEnable()
    {
        this.rateLbl.SetActive(true);
        this.thanxLbl.SetActive(false);
    }

    public virtual void SayThanks()
    {
        this.rateLbl.SetActive(false);
        this.thanxLbl.SetActive(true);
    }

    public virtual void Main()
    {
    }
}
