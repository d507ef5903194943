/*
 * On start, hides the Facebook button for Chinese or age-protected builds; in other builds the
 * button keeps its scene state.
 */
using Boo.Lang.Runtime;
using System;
using UnityEngine;
using Object = UnityEngine.Object;
using Debug = UnityEngine.Debug;
using UnityScript.Lang;
using Boo.Lang;

[Serializable]
public class GUI_MainMenuContainer : MonoBehaviour
{
    public GameObject facebookBtn;
    public GUI_MainMenuContainer()
    {
    }

    public virtual void Start()
    {
        this.SetInitialState();
    }

    public virtual void SetInitialState()
    {
        // Either flag is enough; the button is only ever deactivated here.
        if (UberManager.buildInfo.chineseVersion || UberManager.buildInfo.ageProtection)
        {
            this.facebookBtn.SetActive(false);
        }
    }

    public virtual void Main()
    {
    }
}
