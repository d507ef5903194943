/*
 * Backs one accessory button in a carousel. SetAcsrBtn fills the sprite, size and price display
 * from its CustomAcsr. SetAcsr applies the accessory to the monster, then either saves the choice
 * when bought or asks the UI to offer a purchase. OnClick swipes the carousel two levels up.
 */
using Boo.Lang.Runtime;
using UnityEngine;

[System.Serializable]
public class GUI_AcsrBtn : MonoBehaviour
{
	public  void  SetAcsrBtn()
	{
		UIWidget widget = (UIWidget)@myAcsrSprite.gameObject.GetComponent(typeof(UIWidget));
		@myAcsrSprite.spriteName = @myAcsrItem.name;
		// Items with neither a prefab name nor an object path get a 100 by 100 sprite; all others
		// get 75 by 75.
		if (@myAcsrItem.pfabName == string.Empty && @myAcsrItem.objectPath == string.Empty)
		{
			widget.height = 100;
			widget.width = 100;
		}
		else
		{
			widget.height = 75;
			widget.width = 75;
		}
		if (CustomizationAccessories.customAcsrs[@myAcsrItem.acsrIndex].isBought)
		{
			@myPriceParent.SetActive(false);
		}
		else
		{
			@myPriceParent.SetActive(true);
			// In fv mode a positive fvCoinPrice shows coins, otherwise the gem price shows.
			// Outside fv mode the coin price is always shown.
			if (UberManager.fv)
			{
				if (@myAcsrItem.fvCoinPrice > 0)
				{
					@myCoinIcon.SetActive(true);
					@myGemIcon.SetActive(false);
					@myPriceLbl.text = @myAcsrItem.fvCoinPrice.ToString();
				}
				else
				{
					@myCoinIcon.SetActive(false);
					@myGemIcon.SetActive(true);
					@myPriceLbl.text = @myAcsrItem.gemPrice.ToString();
				}
				
			}
			else
			{
				@myCoinIcon.SetActive(true);
				@myGemIcon.SetActive(false);
				@myPriceLbl.text = @myAcsrItem.coinPrice.ToString();
			}
			
		}
		
	}
	
	public  void  SetAcsr()
	{
		GameObject monsterCtrl = GameObject.Find("__MonsterController");
		// Does nothing while UberManager.initialization is set or no monster controller is found.
		if (monsterCtrl && !UberManager.initialization)
		{
			((MonsterController)monsterCtrl.GetComponent(typeof(MonsterController))).SetAccessory(@myAcsrItem);
			if (@myAcsrItem.pfabName != string.Empty || @myAcsrItem.objectPath != string.Empty)
			{
				@myPanel.DidSelectAcsr();
			}
			if (@myAcsrItem.isBought)
			{
				// The save slot index is one below loadedMonster.
				CustomizationAccessories.SetSavedAcsrsAt(UberManager.loadedMonster - 1, @myAcsrItem.place.GetHashCode(), @myAcsrItem.acsrIndex);
				((GUI_Control)GameObject.Find("UI Root").GetComponent(typeof(GUI_Control))).HideIngameMessage(0);
			}
			else
			{
				Debug.Log("ASK TO BUY! itemIndex: " + @myAcsrItem.acsrIndex + ", place: " + @myAcsrItem.place + ", name: " + @myAcsrItem.name);
				((GUI_Control)GameObject.Find("UI Root").GetComponent(typeof(GUI_Control))).AskToBuyAcsr(@myAcsrItem);
			}
		}
	}
	
	public  void  OnClick()
	{
		((GUI_Carousel)@transform.parent.parent.gameObject.GetComponent(typeof(GUI_Carousel))).SwipeToNext();
	}
	
	public  void  Main()
	{
	}
	
	public CustomAcsr myAcsrItem;
	
	public UISprite myAcsrSprite;
	
	public GameObject myPriceParent;
	
	public GameObject myCoinIcon;
	
	public GameObject myGemIcon;
	
	public UILabel myPriceLbl;
	
	public GUI_IngameBtnsSetter myPanel;
}
