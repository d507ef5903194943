using System;
using UnityEngine;

/// <summary>
/// The Yes button of a purchase message: a click buys what the message offered, a skin, colour or
/// accessory in play (buying), or an item in the item store (itemDef, with buying None). One
/// confirmation buys once.
/// </summary>
[Serializable]
public class GUI_ItemConfirmPchsButton : MonoBehaviour
{
	public BuyItemType buying = BuyItemType.None;
	public CustomSkin skinDef;
	public CustomColor colorDef;
	public CustomAcsr acsrDef;
	public SpecialItemDef itemDef;

	public virtual void OnClick()
	{
		if (Statics.GUI_Controllable != 0)
			return;
		GUI_Control guiControl = (GUI_Control)GameObject.Find("UI Root").GetComponent(typeof(GUI_Control));
		if (buying == BuyItemType.CustomSkin)
			guiControl.BuySkin(skinDef);
		else if (buying == BuyItemType.CustomColor)
			guiControl.BuyColor(colorDef);
		else if (buying == BuyItemType.CustomAcsr)
			guiControl.BuyAcsr(acsrDef);
		else if (itemDef != null)
			guiControl.BuySpecialItem(itemDef);
		buying = BuyItemType.None;
		itemDef = null;
	}
}
