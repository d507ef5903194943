/*
 * On each enable, writes one monster's price into the UILabel. The price comes from the gem,
 * free-version or normal price list.
 */
using Boo.Lang.Runtime;
using System;
using UnityEngine;
using Object = UnityEngine.Object;
using Debug = UnityEngine.Debug;
using UnityScript.Lang;
using Boo.Lang;

[Serializable]
public class GUI_MonsterPrice : MonoBehaviour
{
    public int monsterNo;
    public bool gemPrice;
    public GUI_MonsterPrice()
    {
    }

    public virtual void OnEnable()
    {
        // An empty price list leaves the label text as it was.
        if (UberManager.monsterPrices.Count > 0)
        {
            // gemPrice picks the gem list in every mode; otherwise fv chooses monsterFreePrices
            // over monsterPrices. The "### ###" format groups thousands with a space, so 12500
            // shows as "12 500".
            if (!this.gemPrice)
            {
                if (!UberManager.fv)
                {
                    ((UILabel)this.gameObject.GetComponent(typeof(UILabel))).text = UberManager.monsterPrices[this.monsterNo].ToString("### ###");
                }
                else
                {
                    ((UILabel)this.gameObject.GetComponent(typeof(UILabel))).text = UberManager.monsterFreePrices[this.monsterNo].ToString("### ###");
                }
            }
            else
            {
                ((UILabel)this.gameObject.GetComponent(typeof(UILabel))).text = UberManager.monsterGemPrices[this.monsterNo].ToString("### ###");
            }
        }
    }

    public virtual void Main()
    {
    }
}
