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

	public virtual void DefineItemTo(int itemIndex, int itemAmount)
	{
		amount = itemAmount;
		((UI2DSprite)gameObject.GetComponent(typeof(UI2DSprite))).sprite2D = MySpriteManager.itemSprites[itemIndex];
		amountLbl.text = itemAmount.ToString();
	}
}
