/*
 * Sets up one gem-store button from its type each time it is enabled, and rebuilds the
 * rewarded-action type from Update when ad state changes. A rewarded-action or share button is
 * either armed (white tint, click event set, collider on) or locked (red tint, empty event,
 * collider off, come-back-tomorrow title). The choice rests on a yyyyMMdd date string read from
 * PlayerPrefs and, for the rewarded action, a daily attempt counter in UberManager.stats. In-app
 * buttons take their title and price from ChineseIAPsManager.chineseIaps. Children are found by
 * fixed paths, so the prefab must keep those names.
 */
using UnityEngine;
using System;

[System.Serializable]
public class GUI_GemItemButton : MonoBehaviour
{
	/// <summary>
	/// Picks the SetupButton branch; a type outside the three handled ones leaves the button
	/// untouched.
	/// </summary>
	public GemItemType type;
	public int itemIndex;
	/// <summary>
	/// Shown on the gem count label when above zero; the rewarded and share branches overwrite it
	/// from UberManager, and in-app items use it as set.
	/// </summary>
	public int awardGems;
	public int awardCoins;
	public bool actuallyCoin;
	bool	 adRewardsAvailable;
	bool	 adsonLastTime;

	public void OnEnable()
	{
		SetupButton();
	}
	
	public  virtual  void SetupButton()
	{
		// Transform.Find returns null for a renamed child, and the .gameObject access then throws.
		GameObject titleLabel = transform.Find("Lbl_GemItem").gameObject;
		GameObject priceLabel = transform.Find("Lbl_Price").gameObject;
		GameObject gemsNoLabel = transform.Find("Sprt_GemIcon/Lbl_GemsNo").gameObject;
		GameObject freeLabel = transform.Find("Sprt_ActionIcon/Lbl_Price").gameObject;
		UISprite sprtActionIcon = (UISprite) transform.Find("Sprt_ActionIcon").gameObject.GetComponent(typeof(UISprite));
		string lastTimeSeen = null;
		string today = null;
		if ((type) == (GemItemType.RewardedAction))
		{
			((GUI_Label) priceLabel.GetComponent(typeof(GUI_Label))).label = LabelText.Free;
			((GUI_Label) priceLabel.GetComponent(typeof(GUI_Label))).SetText();
			priceLabel.SetActive(false);
			sprtActionIcon.spriteName = "wandoujia_icon";
			// The default "0" never equals a yyyyMMdd string, so a missing key counts as not used
			// today.
			lastTimeSeen = PlayerPrefs.GetString("lastTimeSeenWandoujia","0");
			today = DateTime.Now.ToString("yyyyMMdd");
			int	attempt = (int) UberManager.stats[((int) Stat.wandoujiaAttempt)];
			// Armed when the stored date is not today, or it is today and fewer attempts than
			// UberManager's daily limit were made. With a limit of 3, attempt 2 stays armed and
			// attempt 3 locks the button until the date changes.
			if(lastTimeSeen != today || (lastTimeSeen == today && attempt < UberManager.wandoujiaAttempts))
			{
				((UIWidget) gameObject.GetComponent(typeof(UIWidget))).color = Color.white;
				// A new day resets the counter in UberManager.stats to 0; this method never writes
				// the PlayerPrefs date.
				if(lastTimeSeen != today)
				{
					attempt = 0;
					UberManager.stats[((int) Stat.wandoujiaAttempt)] = attempt;
				}
				awardGems = UberManager.wandoujiaAward;
				((GUI_Label) titleLabel.GetComponent(typeof(GUI_Label))).label = LabelText.SeeOffers;
				((GUI_Label) titleLabel.GetComponent(typeof(GUI_Label))).SetText();
				((GUI_Label) freeLabel.GetComponent(typeof(GUI_Label))).label = LabelText.Free;
				((GUI_Label) freeLabel.GetComponent(typeof(GUI_Label))).SetText();
				Vector3 freeLabelPosition = freeLabel.transform.localPosition;
				// The Free label is moved to local x 2.8 in every branch that shows it.
				freeLabelPosition.x = 2.8f;
				freeLabel.transform.localPosition = freeLabelPosition;
				priceLabel.SetActive(false);
				// A zero or negative award leaves the count label empty rather than showing 0.
				if((awardGems) > (0))
				{
					((UILabel) gemsNoLabel.GetComponent(typeof(UILabel))).text = System.Convert.ToString(awardGems);
				}
				else
				{
					((UILabel) gemsNoLabel.GetComponent(typeof(UILabel))).text = string.Empty;
				}
				((GUI_ButtonEvent) gameObject.GetComponent(typeof(GUI_ButtonEvent))).@event = "WandouijaIncentiveOfferwall";
				((GUI_ButtonEvent) gameObject.GetComponent(typeof(GUI_ButtonEvent))).sendArgument = false;
				// The collider is switched on explicitly because an earlier locked setup may have
				// turned it off.
				gameObject.collider.enabled = true;
			}
			else
			{
				((UIWidget) gameObject.GetComponent(typeof(UIWidget))).color = Color.red;
				awardGems = UberManager.wandoujiaAward;
				((GUI_Label) titleLabel.GetComponent(typeof(GUI_Label))).label = LabelText.ComeBackTomorrow;
				((GUI_Label) titleLabel.GetComponent(typeof(GUI_Label))).SetText();
				((GUI_Label) freeLabel.GetComponent(typeof(GUI_Label))).label = LabelText.Free;
				((GUI_Label) freeLabel.GetComponent(typeof(GUI_Label))).SetText();
				Vector3 freeLabelPosition = freeLabel.transform.localPosition;
				freeLabelPosition.x = 2.8f;
				freeLabel.transform.localPosition = freeLabelPosition;
				priceLabel.SetActive(false);
				if((awardGems) > (0))
				{
					((UILabel) gemsNoLabel.GetComponent(typeof(UILabel))).text = System.Convert.ToString(awardGems);
				}
				else
				{
					((UILabel) gemsNoLabel.GetComponent(typeof(UILabel))).text = string.Empty;
				}
				((GUI_ButtonEvent) gameObject.GetComponent(typeof(GUI_ButtonEvent))).@event = string.Empty;
				((GUI_ButtonEvent) gameObject.GetComponent(typeof(GUI_ButtonEvent))).sendArgument = false;
				// With an empty event and no collider, a click neither reaches the button nor
				// fires anything.
				gameObject.collider.enabled = false;
			}
			priceLabel.SetActive(false);
		}
		else
		{
			if ((type) == (GemItemType.InAppProduct))
			{
				// The in-app path changes no tint or collider; those keep their prefab state or
				// the result of an earlier call.
				SetInappProduct();
			}
			else
			{
				// The share type is set up only once UberManager.initialization is false; until
				// then it keeps its prefab state.
				if((type) == (GemItemType.ShareKamcord) 
					&& ! UberManager.initialization)
				{
					sprtActionIcon.spriteName = "wechat-icon";
					lastTimeSeen = PlayerPrefs.GetString("lastTimeSharedWechat","0");
					today = DateTime.Now.ToString("yyyyMMdd");
					// Unlike the rewarded action, there is no attempt count: one share per
					// calendar day, judged by its own PlayerPrefs key.
					if(lastTimeSeen != today)
					{
						((UIWidget) gameObject.GetComponent(typeof(UIWidget))).color = Color.white;
						awardGems = UberManager.wechatAward;
						((GUI_Label) titleLabel.GetComponent(typeof(GUI_Label))).label = LabelText.ShareWechat;
						((GUI_Label) titleLabel.GetComponent(typeof(GUI_Label))).SetText();
						((GUI_Label) freeLabel.GetComponent(typeof(GUI_Label))).label = LabelText.Free;
						((GUI_Label) freeLabel.GetComponent(typeof(GUI_Label))).SetText();
						Vector3 freeLabelPosition = freeLabel.transform.localPosition;
						freeLabelPosition.x = 2.8f;
						freeLabel.transform.localPosition = freeLabelPosition;
						priceLabel.SetActive(false);
						if((awardGems) > (0))
						{
							((UILabel) gemsNoLabel.GetComponent(typeof(UILabel))).text = System.Convert.ToString(awardGems);
						}
						else
						{
							((UILabel) gemsNoLabel.GetComponent(typeof(UILabel))).text = string.Empty;
						}
						((GUI_ButtonEvent) gameObject.GetComponent(typeof(GUI_ButtonEvent))).@event = "WeChatGameShare";
						((GUI_ButtonEvent) gameObject.GetComponent(typeof(GUI_ButtonEvent))).sendArgument = false;
						gameObject.collider.enabled = true;
					}
					else
					{
						((UIWidget) gameObject.GetComponent(typeof(UIWidget))).color = Color.red;
						awardGems = UberManager.wechatAward;
						((GUI_Label) titleLabel.GetComponent(typeof(GUI_Label))).label = LabelText.ComeBackTomorrow;
						((GUI_Label) titleLabel.GetComponent(typeof(GUI_Label))).SetText();
						((GUI_Label) freeLabel.GetComponent(typeof(GUI_Label))).label = LabelText.Free;
						((GUI_Label) freeLabel.GetComponent(typeof(GUI_Label))).SetText();
						Vector3 freeLabelPosition = freeLabel.transform.localPosition;
						freeLabelPosition.x = 2.8f;
						freeLabel.transform.localPosition = freeLabelPosition;
						priceLabel.SetActive(false);
						if((awardGems) > (0))
						{
							((UILabel) gemsNoLabel.GetComponent(typeof(UILabel))).text = System.Convert.ToString(awardGems);
						}
						else
						{
							((UILabel) gemsNoLabel.GetComponent(typeof(UILabel))).text = string.Empty;
						}
						((GUI_ButtonEvent) gameObject.GetComponent(typeof(GUI_ButtonEvent))).@event = string.Empty;
						((GUI_ButtonEvent) gameObject.GetComponent(typeof(GUI_ButtonEvent))).sendArgument = false;
						gameObject.collider.enabled = false;
					}
				}
			}
		}
	}
	
	/// <summary>
	/// Only the rewarded action is polled. It rebuilds when UberManager.gemVideoReward and
	/// adRewardsAvailable disagree (reward above zero with the flag false, or zero with it true),
	/// or when AdsonViewer.adson differs from the last value seen.
	/// </summary>
	public void  Update()
	{
		if ((type) == (GemItemType.RewardedAction))
		{
			if((UberManager.gemVideoReward) > (0) 
				&& ! adRewardsAvailable)
			{
				SetupButton();
			}
			else
			{
				if((UberManager.gemVideoReward) == (0) 
					&& adRewardsAvailable)
				{
					SetupButton();
				}
			}
			if(adsonLastTime != AdsonViewer.adson)
			{
				// Stored before the rebuild so that one change triggers exactly one rebuild.
				adsonLastTime = AdsonViewer.adson;
				SetupButton();
			}
		}
	}
	
	/// <summary>
	/// Fills the title and price from the list entry at itemIndex and wires a BuyIAP_Item click
	/// that carries itemIndex. An index at or past the count, for example 5 with 5 entries, leaves
	/// the button as it was.
	/// </summary>
	public  virtual  void SetInappProduct()
	{
		GameObject titleLabel = transform.Find("Lbl_GemItem").gameObject;
		GameObject priceLabel = transform.Find("Lbl_Price").gameObject;
		GameObject gemsNoLabel = transform.Find("Sprt_GemIcon/Lbl_GemsNo").gameObject;
		if((itemIndex) < (ChineseIAPsManager.chineseIaps.Count))
		{
			((UILabel) titleLabel.GetComponent(typeof(UILabel))).text = ChineseIAPsManager.chineseIaps[itemIndex].chineseName;
			((UILabel) priceLabel.GetComponent(typeof(UILabel))).text = ChineseIAPsManager.chineseIaps[itemIndex].price;
			if((awardGems) > (0))
			{
				((UILabel) gemsNoLabel.GetComponent(typeof(UILabel))).text = System.Convert.ToString(awardGems);
			}
			else
			{
				((UILabel) gemsNoLabel.GetComponent(typeof(UILabel))).text = string.Empty;
			}
			((GUI_ButtonEvent) gameObject.GetComponent(typeof(GUI_ButtonEvent))).@event = "BuyIAP_Item";
			((GUI_ButtonEvent) gameObject.GetComponent(typeof(GUI_ButtonEvent))).sendArgument = true;
			((GUI_ButtonEvent) gameObject.GetComponent(typeof(GUI_ButtonEvent))).argument = itemIndex;
		}
	}
	
	public void Main(){}
}
