/*
 * Shows one consumable item's sprite and owned count in the store, and on click passes the
 * matching ConsumableItems entry to GUI_Control.TryBuySpecialItem. Entries in
 * UberManager.ownedItems hold an item index in x and an amount in y.
 */
using UnityEngine;

[System.Serializable]
public class GUI_HeldItem_Store : MonoBehaviour
{
	public int itemIndex;
	public GameObject	 myHeldLblBkgnd;
	public UILabel	 myHeldLbl;

	public void OnEnable()
	{
		if(! UberManager.initialization)
		{
			SetVars();
			SetItemAmt();
		}
	}
	
	public void SetVars(){
		// Finds the label that SetItemAmt writes to, so the two run in this order.
		myHeldLblBkgnd = transform.Find("Sprt_ItemAmtBkgnd").gameObject;
		myHeldLbl = (UILabel) transform.Find("Sprt_ItemAmtBkgnd/Lbl_ItemAmt").gameObject.GetComponent(typeof(UILabel));
		((UI2DSprite) gameObject.GetComponent(typeof(UI2DSprite))).sprite2D = MySpriteManager.itemSprites[itemIndex];
	}
	
	public void SetItemAmt(){
		int itemAmt = 0;
		// Both values are rounded before use, so an x of 2.9999 matches item 3. If several entries
		// match, the last one wins; with no match the label shows 0.
		for(int k = 0; (k) < (UberManager.ownedItems.Count); k++)
		{
			if((Mathf.RoundToInt(UberManager.ownedItems[k].x)) == (itemIndex))
			{
				itemAmt  = Mathf.RoundToInt(UberManager.ownedItems[k].y);
			}
		}
		myHeldLbl.text = itemAmt.ToString();
	}
	
	/// <summary>
	/// Plays the item's tween, then recounts exactly as SetItemAmt does.
	/// </summary>
	public void IncreaseBoughtItem()
	{
		((UIPlayTween) gameObject.GetComponent(typeof(UIPlayTween))).Play(true);
		int itemAmt = 0;
		for(int k = 0; (k) < (UberManager.ownedItems.Count); k++)
		{
			if((Mathf.RoundToInt(UberManager.ownedItems[k].x)) == (itemIndex))
			{
				itemAmt  = Mathf.RoundToInt(UberManager.ownedItems[k].y);
			}
		}
		myHeldLbl.text = itemAmt.ToString();
	}
	
	public void OnClick(){
		((GUI_Control) GameObject.Find("UI Root").GetComponent(typeof(GUI_Control))).TryBuySpecialItem(((ConsumableItems) GameObject.Find("ConsumableItemsManager").GetComponent(typeof(ConsumableItems))).consumableItems[itemIndex]);
	}
	
	public void Main(){}
}
