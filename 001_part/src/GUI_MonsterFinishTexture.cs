/*
 * On each enable, sets this UITexture to the current monster's finish image, chosen by the
 * GUI_Control.resDef resolution setting.
 */
using Boo.Lang.Runtime;
using System;
using UnityEngine;
using Debug = UnityEngine.Debug;
using UnityScript.Lang;
using Boo.Lang;

[Serializable]
public class GUI_MonsterFinishTexture : MonoBehaviour
{
    public GUI_MonsterFinishTexture()
    {
    }

    public virtual void OnEnable()
    {
        this.SetMyTexture();
    }

    public virtual void SetMyTexture()
    {
        Texture2D tex = null;
        // With no monster, or a resDef other than "HD" or "SD", tex stays null and the texture is
        // cleared.
        if (UberManager.monster != null)
        {
            // The HD path loads from the "MonsterButtons_SD" folder; the SD path loads from
            // "MonsterFinishImages_SD".
            if (GUI_Control.resDef == "HD")
            {
                tex = Resources.Load(RuntimeServices.op_Addition("MonsterButtons_SD/MenuSelect_", UberManager.monster.name)) as Texture2D;
            }
            else if (GUI_Control.resDef == "SD")
            {
                tex = Resources.Load(RuntimeServices.op_Addition("MonsterFinishImages_SD/MenuSelect_", UberManager.monster.name)) as Texture2D;
            }
        }
        ((UITexture)this.gameObject.GetComponent(typeof(UITexture))).mainTexture = tex;
    }

    public virtual void Main()
    {
    }
}
