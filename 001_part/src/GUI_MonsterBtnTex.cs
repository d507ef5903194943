/*
 * Sets this UITexture to a monster button image chosen by resolution folder and texture name.
 */
using Boo.Lang.Runtime;
using System;
using UnityEngine;
using Debug = UnityEngine.Debug;
using UnityScript.Lang;
using Boo.Lang;

[Serializable]
public class GUI_MonsterBtnTex : MonoBehaviour
{
    public string myTextureName;
    public GUI_MonsterBtnTex()
    {
    }

    public virtual void SetMyTexture(string resDef)
    {
        // Example: resDef "HD" and myTextureName "Foo" load "MonsterButtons_HD/Foo"; a missing
        // asset gives null and clears the texture.
        Texture2D tex = Resources.Load(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition("MonsterButtons_", resDef), "/"), this.myTextureName)) as Texture2D;
        ((UITexture)this.gameObject.GetComponent(typeof(UITexture))).mainTexture = tex;
    }

    public virtual void Main()
    {
    }
}
