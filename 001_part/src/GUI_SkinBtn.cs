/*
 * Drives one skin button in the customization carousel. SetSkinBtn draws its swatch and its coin
 * or gem price unless the skin is owned. SetSkin applies the skin to the monster and updates the
 * colour buttons on the linked panel. It then saves the choice if the skin is bought, or asks the
 * player to buy it. OnClick moves the carousel on.
 */
using Boo.Lang.Runtime;
using System;
using UnityEngine;
using Object = UnityEngine.Object;
using Debug = UnityEngine.Debug;
using UnityScript.Lang;
using Boo.Lang;

[Serializable]
public class GUI_SkinBtn : MonoBehaviour
{
    /// <summary>
    /// Skin data; skinIndex 0 is the default skin and gets special handling in both methods.
    /// </summary>
    public CustomSkin mySkinItem;
    public UISprite mySkinSprite;
    public GameObject myPriceParent;
    public GameObject myCoinIcon;
    public GameObject myGemIcon;
    public UILabel myPriceLbl;
    /// <summary>
    /// Panel whose colour buttons and skin selection SetSkin updates.
    /// </summary>
    public GUI_IngameBtnsSetter myPanel;
    public GUI_SkinBtn()
    {
    }

    public virtual void SetSkinBtn()
    {
        // The default skin uses its name directly as the sprite name; others add the "swatch_"
        // prefix.
        if (this.mySkinItem.skinIndex == 0)
        {
            this.mySkinSprite.spriteName = this.mySkinItem.skin;
        }
        else
        {
            this.mySkinSprite.spriteName = RuntimeServices.op_Addition("swatch_", this.mySkinItem.skin);
        }
        // Ownership is read from the shared CustomizationSkins.customSkins entry at this item's
        // index, not from mySkinItem.
        if (((bool)((CustomSkin)CustomizationSkins.customSkins[this.mySkinItem.skinIndex]).isBought))
        {
            this.myPriceParent.SetActive(false);
        }
        else
        {
            this.myPriceParent.SetActive(true);
            // In fv mode a positive fvCoinPrice shows coins, otherwise the gem price; outside fv
            // mode coinPrice always shows.
            if (UberManager.fv)
            {
                if (this.mySkinItem.fvCoinPrice > 0)
                {
                    this.myCoinIcon.SetActive(true);
                    this.myGemIcon.SetActive(false);
                    this.myPriceLbl.text = this.mySkinItem.fvCoinPrice.ToString();
                }
                else
                {
                    this.myCoinIcon.SetActive(false);
                    this.myGemIcon.SetActive(true);
                    this.myPriceLbl.text = this.mySkinItem.gemPrice.ToString();
                }
            }
            else
            {
                this.myCoinIcon.SetActive(true);
                this.myGemIcon.SetActive(false);
                this.myPriceLbl.text = this.mySkinItem.coinPrice.ToString();
            }
        }
    }

    public virtual void SetSkin()
    {
        // With no "__MonsterController" object in the scene, the method does nothing.
        GameObject monsterGo = GameObject.Find("__MonsterController");
        if (monsterGo)
        {
            // The default skin restores standard materials and disables the colour buttons,
            // passing white.
            if (this.mySkinItem.skinIndex == 0)
            {
                ((MonsterController)monsterGo.GetComponent(typeof(MonsterController))).ApplyProperMtls();
                Statics.usingCustomSkin = false;
                this.myPanel.SetColor_1_Btn(false, Color.white, false);
                this.myPanel.SetColor_2_Btn(false, Color.white, false);
                this.myPanel.SetColor_3_Btn(false, Color.white, false);
                this.myPanel.SetColor_Eye_Btn(false, Color.white, false);
                this.myPanel.DidSelectSkin(0);
            }
            else
            {
                ((MonsterController)monsterGo.GetComponent(typeof(MonsterController))).SetCustomMtlTexture(this.mySkinItem.skin, true);
                Statics.usingCustomSkin = true;
                this.myPanel.SetColor_1_Btn(true, UberManager.currentColor_1, false);
                this.myPanel.SetColor_2_Btn(true, UberManager.currentColor_2, false);
                this.myPanel.SetColor_3_Btn(true, UberManager.currentColor_3, false);
                this.myPanel.SetColor_Eye_Btn(true, UberManager.currentEyeClr, false);
                this.myPanel.DidSelectSkin(this.mySkinItem.skinIndex);
            }
            // Here ownership comes from mySkinItem itself.
            if (((bool)this.mySkinItem.isBought))
            {
                // loadedMonster is treated as 1-based: monster 3 stores into slot 2.
                UberManager.customSavedSkins_Ints[UberManager.loadedMonster - 1] = this.mySkinItem.skinIndex;
                ((GUI_Control)((GameObject)GameObject.Find("UI Root")).GetComponent(typeof(GUI_Control))).HideIngameMessage(0);
            }
            else
            {
                ((GUI_Control)((GameObject)GameObject.Find("UI Root")).GetComponent(typeof(GUI_Control))).AskToBuySkin(this.mySkinItem);
            }
        }
    }

    /// <summary>
    /// Assumes the carousel sits on this button's grandparent in the hierarchy.
    /// </summary>
    public virtual void OnClick()
    {
        ((GUI_Carousel)this.transform.parent.parent.gameObject.GetComponent(typeof(GUI_Carousel))).SwipeToNext();
    }

    public virtual void Main()
    {
    }
}
