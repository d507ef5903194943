/*
 * Records this button's app URL as the shared GUI_CrossPromoReader.currentAppUrl when SetLink is
 * called.
 */
using Boo.Lang.Runtime;
using System;
using UnityEngine;
using Debug = UnityEngine.Debug;
using UnityScript.Lang;
using Boo.Lang;

[Serializable]
public class GUI_MoreGamesBtn : MonoBehaviour
{
    public string myAppUrl;
    public GUI_MoreGamesBtn()
    {
    }

    public virtual void SetLink()
    {
        GUI_CrossPromoReader.currentAppUrl = this.myAppUrl;
    }

    public virtual void Main()
    {
    }
}
