using System;
using UnityEngine;

/// <summary>
/// A button of the in-game item carousel: the picture of an owned item and how many are left.
/// </summary>
[Serializable]
public class GUI_ItemSprite : MonoBehaviour
{
	public int amount;
	public UILabel amountLbl;
	public int itemIndex;

	public virtual void DefineItemTo(int itemIndex, int itemAmount)
	{
		this.itemIndex = itemIndex;
		amount = itemAmount;
		((UI2DSprite)gameObject.GetComponent(typeof(UI2DSprite))).sprite2D = MySpriteManager.itemSprites[itemIndex];
		amountLbl.text = itemAmount.ToString();
	}

	/// <summary>
	/// Uses one of the item (the X-ray, the one item there is): the camera goes to the default view
	/// and every bug still hidden is marked until StopXray. The carousel drops the button at 0.
	/// </summary>
	public virtual void OnClick()
	{
		amount--;
		amountLbl.text = amount.ToString();
		UberManager.AddToOwnedItems(new Vector2(itemIndex, -1));
		UberManager.SaveStats();
		((MonsterController)GameObject.Find("__MonsterController").GetComponent(typeof(MonsterController))).GoToItemDefaultUseView(false);
		Statics.xRayTrue = true;
		((GUI_Control)GameObject.Find("UI Root").GetComponent(typeof(GUI_Control))).ShowXrayBugs(((HideAndSeek)GameObject.Find("__Gameplay").GetComponent(typeof(HideAndSeek))).usedHidingPlaces);
		((GUI_Carousel)transform.parent.parent.GetComponent(typeof(GUI_Carousel))).StartCoroutine("RepositionCarousel");
	}
}
