/*
 * On each enable, shows a monster's price objects or its unlocked image, based on its entry in
 * UberManager.monsterPrices.
 */
using Boo.Lang.Runtime;
using System;
using UnityEngine;

[Serializable]
public class GUI_MonsterLocks : MonoBehaviour
{
    /// <summary>
    /// Index into the UberManager price lists.
    /// </summary>
    public int monsterNo;
    public GameObject monsterPriceGo;
    public GameObject monsterGemPriceGo;
    public GameObject monsterUnlockedImgGo;
    public GUI_MonsterLocks()
    {
    }

    public virtual void OnEnable()
    {
        // An empty price list leaves all three objects untouched.
        if (UberManager.monsterPrices.Count > 0)
        {
            // A positive price means still locked; zero or less counts as unlocked.
            if (UberManager.monsterPrices[this.monsterNo] > 0)
            {
                this.monsterPriceGo.SetActive(true);
                // Outside fv mode the gem price object is not switched off here and keeps its
                // previous state.
                if (UberManager.fv)
                {
                    this.monsterGemPriceGo.SetActive(true);
                }
                this.monsterUnlockedImgGo.SetActive(false);
            }
            else
            {
                this.monsterPriceGo.SetActive(false);
                this.monsterGemPriceGo.SetActive(false);
                this.monsterUnlockedImgGo.SetActive(true);
            }
        }
    }

    public virtual void Main()
    {
    }
}
