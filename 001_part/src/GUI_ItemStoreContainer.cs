using System;
using UnityEngine;

/// <summary>
/// The item store screen. Its message (children "Lbl_Message" and "Btn_Yes") either offers an
/// item at its price, Yes buying it, or tells of too few coins or gems, Yes opening the store that
/// sells them. Either way Yes also closes the message through GUI_Control.HideItemMessage.
/// </summary>
[Serializable]
public class GUI_ItemStoreContainer : MonoBehaviour
{
	public GameObject message;
	public GUI_HeldItem_Store[] heldItems = new GUI_HeldItem_Store[0];

	/// <summary>
	/// The price is in coins, or in gems when fv sells the item for gems (no fv coin price), as
	/// GUI_Control.BuySpecialItem charges it.
	/// </summary>
	public virtual void ShowRusr(SpecialItemDef itemDef)
	{
		bool forGems = UberManager.fv && itemDef.itemFvCoinPrice <= 0;
		int price = forGems ? itemDef.itemPriceGems : UberManager.fv ? itemDef.itemFvCoinPrice : itemDef.itemPriceCoins;
		string itemName = ((ConsumableItems)GameObject.Find("ConsumableItemsManager").GetComponent(typeof(ConsumableItems))).consumableItems[itemDef.itemIndex].name;
		GUI_Label label = ShowMessage(forGems ? LabelText.BuyForGems : LabelText.BuyForCoins, itemDef);
		StartCoroutine(label.Replace("*", itemName, false));
		StartCoroutine(label.Replace("#", price.ToString(), false));
	}

	public virtual void ShowNoCoins()
	{
		ShowMessage(LabelText.NotEnoughCoins, null);
	}

	public virtual void ShowNoGems()
	{
		ShowMessage(LabelText.NotEnoughGems, null);
	}

	GUI_Label ShowMessage(LabelText text, SpecialItemDef itemDef)
	{
		GUI_Label label = (GUI_Label)message.transform.Find("Lbl_Message").gameObject.GetComponent(typeof(GUI_Label));
		GameObject yesBtn = message.transform.Find("Btn_Yes").gameObject;
		label.label = text;
		label.SetText();
		((GUI_ItemConfirmPchsButton)yesBtn.GetComponent(typeof(GUI_ItemConfirmPchsButton))).itemDef = itemDef;
		GUI_ButtonEvent yesEvent = (GUI_ButtonEvent)yesBtn.GetComponent(typeof(GUI_ButtonEvent));
		yesEvent.@event = "HideItemMessage";
		yesEvent.sendArgument = true;
		// HideItemMessage(1) goes on to the store.
		yesEvent.argument = itemDef == null ? 1 : 0;
		TweenScale messageTween = (TweenScale)message.GetComponent(typeof(TweenScale));
		messageTween.from = new Vector3(0.1f, 0.1f, 0.1f);
		messageTween.to = Vector3.one;
		message.SetActive(true);
		((UIPlayTween)message.GetComponent(typeof(UIPlayTween))).Play(true);
		return label;
	}

	public virtual void BoughtItem(int itemIndex)
	{
		foreach (GUI_HeldItem_Store heldItem in heldItems)
			if (heldItem.itemIndex == itemIndex)
				heldItem.IncreaseBoughtItem();
	}

	public virtual void HideItemMessage()
	{
		if (message.activeSelf)
			((UIPlayTween)message.GetComponent(typeof(UIPlayTween))).Play(false);
	}
}
