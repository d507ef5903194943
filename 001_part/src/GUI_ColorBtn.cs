using System;
using UnityEngine;

/// <summary>
/// A button of a colour carousel. colorGroup is the part it colours: 1, 2, 3, or 4 for the eyes.
/// </summary>
[Serializable]
public class GUI_ColorBtn : MonoBehaviour
{
	public int colorGroup;
	public CustomColor myColorItem;
	public UIWidget myColorSprite;
	public GameObject myPriceParent;
	public GameObject myCoinIcon;
	public GameObject myGemIcon;
	public UILabel myPriceLbl;
	public GUI_IngameBtnsSetter myPanel;

	/// <summary>
	/// Shows the colour and, while it is not bought, its price: with fv a coin price above zero,
	/// else the gem price; without fv the coin price.
	/// </summary>
	public virtual void SetColorBtn()
	{
		myColorSprite.color = myColorItem.color;
		myPriceParent.SetActive(!myColorItem.isBought);
		bool inCoins = !UberManager.fv || myColorItem.fvCoinPrice > 0;
		myCoinIcon.SetActive(inCoins);
		myGemIcon.SetActive(!inCoins);
		myPriceLbl.text = (!UberManager.fv ? myColorItem.coinPrice : inCoins ? myColorItem.fvCoinPrice : myColorItem.gemPrice).ToString();
	}

	/// <summary>
	/// Makes the colour the group's current one, shown on the monster when it wears a custom skin,
	/// and on the group's button. A bought colour is saved for the loaded monster (1-based, so
	/// monster 1 writes slot 0); an unbought one is only previewed and the buy prompt shows.
	/// </summary>
	public virtual void SetColor()
	{
		if (!GameObject.Find("__MonsterController"))
			return;
		((UberManager)GameObject.Find("__UberManager").GetComponent(typeof(UberManager))).SetCustomColor(colorGroup, myColorItem.color, Statics.usingCustomSkin);
		int slot = UberManager.loadedMonster - 1;
		if (colorGroup == 1)
		{
			myPanel.SetColor_1_Btn(Statics.usingCustomSkin, myColorItem.color, false);
			if (myColorItem.isBought) UberManager.customSavedColors_1_Ints[slot] = myColorItem.colorIndex;
		}
		else if (colorGroup == 2)
		{
			myPanel.SetColor_2_Btn(Statics.usingCustomSkin, myColorItem.color, false);
			if (myColorItem.isBought) UberManager.customSavedColors_2_Ints[slot] = myColorItem.colorIndex;
		}
		else if (colorGroup == 3)
		{
			myPanel.SetColor_3_Btn(Statics.usingCustomSkin, myColorItem.color, false);
			if (myColorItem.isBought) UberManager.customSavedColors_3_Ints[slot] = myColorItem.colorIndex;
		}
		else if (colorGroup == 4)
		{
			myPanel.SetColor_Eye_Btn(Statics.usingCustomSkin, myColorItem.color, false);
			if (myColorItem.isBought) UberManager.customSavedColors_Eyes_Ints[slot] = myColorItem.colorIndex;
		}
		GUI_Control guiControl = (GUI_Control)GameObject.Find("UI Root").GetComponent(typeof(GUI_Control));
		if (myColorItem.isBought)
			guiControl.HideIngameMessage(0);
		else
			guiControl.AskToBuyColor(myColorItem);
	}

	public virtual void OnClick()
	{
		((GUI_Carousel)transform.parent.parent.GetComponent(typeof(GUI_Carousel))).SwipeToNext();
	}
}
