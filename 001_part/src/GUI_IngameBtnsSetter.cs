/*
 * Drives the in-game UI's menu transitions. On enable it shows or hides the top buttons based on
 * tutorial stats and the loaded monster. Two toggle coroutines open and close the customization
 * and acsr menus by playing tweens forward or in reverse. Both toggles share the Statics opening,
 * closing and in-menu flags, so one can close the other without both animating the same holders,
 * and they share didSwitchToCustomizationView so the monster view is switched once on the way in
 * and restored only when both menus are shut. Inside the menus the SwitchTo coroutines swap the
 * visible carousel, ShowRusr fills in a purchase prompt from price and balance, and the Bought
 * methods mark items owned and refresh the carousel buttons.
 */
using System;
using System.Collections;
using Boo.Lang.Runtime;
using UnityEngine;
using UnityScript.Lang;

[Serializable]
public class GUI_IngameBtnsSetter : MonoBehaviour
{
	public GameObject helpBtn;

	public GameObject kamcordButton;

	public GameObject photoButton;

	/// <summary>
	/// The top holders are played only when the other menu is neither open nor closing, because
	/// that menu has already moved them.
	/// </summary>
	public UITweener topLeftHolderTwn;

	public UITweener topRightHolderTwn;

	/// <summary>
	/// Only ToggleAcsrMenu plays this holder; leftHolderTwn is played by ToggleAcsrMenu and
	/// HideGUI.
	/// </summary>
	public UIPlayTween rightHolderTwn;

	public UIPlayTween leftHolderTwn;

	public UIPlayTween customizationBtnsHolderTwn;

	public UITweener coinsTwn;

	/// <summary>
	/// When a menu closes, this carousel comes back only if the total owned-item amount is above 0
	/// and both the tutorial and scripted tutorial stats equal 1.
	/// </summary>
	public UITweener itemCarouselTween;

	public UITweener skinCarouselTwn;

	public UITweener color_1_CarouselTwn;

	public UITweener color_2_CarouselTwn;

	public UITweener color_3_CarouselTwn;

	public UITweener color_Eye_CarouselTwn;

	/// <summary>
	/// Index i lines up with acsrSelectBtns[i] and acsrCarouselSlInds[i] in
	/// SwitchToAcsrCustomization, and BoughtAcsr picks an entry by an item's place value.
	/// </summary>
	public UITweener[] acsrCarouselTwns;

	/// <summary>
	/// Before each move its from and to are rewritten, from its current local position to the
	/// chosen button's local position, then it is reset and played forward.
	/// </summary>
	public TweenPosition selectionIndicator;

	public GameObject skinSelectionIndicator;

	public GameObject acsrSelectionIndicator;

	public GameObject[] acsrCarouselSlInds;

	public GameObject skinTutSelect;

	/// <summary>
	/// Indexed by color group minus one, with groups 1 to 4 coming from the SwitchToColor
	/// coroutines, so it needs at least four entries.
	/// </summary>
	public GameObject[] colorSelectTuts;

	public GameObject customizeBtn;

	public GameObject acsrBtn;

	public GameObject storageBtn;

	public GameObject skinsBtn;

	public GameObject colors_1_Btn;

	public GameObject colors_2_Btn;

	public GameObject colors_3_Btn;

	public GameObject colors_Eye_Btn;

	public GameObject[] acsrSelectBtns;

	public GameObject coinsLabel;

	public GameObject gemsLabel;

	public GameObject message;

	/// <summary>
	/// Captured on the first OnEnable only; later enables put the buttons back into these slots.
	/// </summary>
	private Vector3 initialHelpPos;

	private Vector3 initialKamcordPos;

	private Vector3 initialPhotoPos;

	/// <summary>
	/// Guards the one-time capture and holder deactivation, so re-enabling does not record
	/// positions that have already been moved.
	/// </summary>
	private bool initialsSet;

	/// <summary>
	/// Set when either toggle switches the monster controller into its customization view, and
	/// cleared when both menus are closed and it returns to default search, so the view changes
	/// once however the two menus are combined.
	/// </summary>
	private bool didSwitchToCustomizationView;

	/// <summary>
	/// Static, so the hidden state is shared by all instances and persists while this object is
	/// disabled; only HideGUI flips it.
	/// </summary>
	[NonSerialized]
	public static bool guiHidden;

	private UITweener acsrCarouselTwn;

	/// <summary>
	/// Scratch reference reused by the SetColor methods; BoughtColor, BoughtSkin and BoughtAcsr use
	/// a local of the same name instead.
	/// </summary>
	private GUI_Carousel relevantCarousel;

	private bool didUncontrol;

	/// <summary>
	/// Runs on every enable: sets up the top buttons from the loaded monster and tutorial stats,
	/// and hides every selection indicator so a reopened UI starts with none showing.
	/// </summary>
	public virtual void OnEnable()
	{
		if (!initialsSet)
		{
			// The holders are deactivated on the very first enable only.
			rightHolderTwn.gameObject.SetActive(false);
			leftHolderTwn.gameObject.SetActive(false);
			customizationBtnsHolderTwn.gameObject.SetActive(false);
			initialHelpPos = helpBtn.transform.localPosition;
			initialKamcordPos = kamcordButton.transform.localPosition;
			initialPhotoPos = photoButton.transform.localPosition;
			initialsSet = true;
			didSwitchToCustomizationView = false;
		}
		// Monster 1 keeps the help button. For other monsters help is hidden and the photo button
		// takes the help button's saved position.
		if (UberManager.loadedMonster == 1)
		{
			// Help shows only when both the tutorial and the scripted tutorial stats are non-zero.
			if (UberManager.stats[Stat.everSeenTutorial.GetHashCode()] != 0 && UberManager.stats[Stat.everSeenScriptedTutorial.GetHashCode()] != 0)
			{
				helpBtn.SetActive(true);
			}
			else
			{
				helpBtn.SetActive(false);
			}
			helpBtn.transform.localPosition = initialHelpPos;
			// The photo button goes to the position captured from the other top button, while help
			// returns to its own saved position.
			photoButton.transform.localPosition = initialKamcordPos;
		}
		else
		{
			helpBtn.SetActive(false);
			photoButton.transform.localPosition = initialHelpPos;
		}
		// While UberManager.initialization is set, this whole block is skipped and these buttons
		// keep their current state.
		if (!UberManager.initialization)
		{
			// If any of the three tutorial stats is still 0, the customize, acsr and photo buttons
			// stay hidden; the storage button is shown either way.
			if (UberManager.stats[Stat.everSeenTutorial.GetHashCode()] == 0 || UberManager.stats[Stat.everSeenStorageTutorial.GetHashCode()] == 0 || UberManager.stats[Stat.everSeenScriptedTutorial.GetHashCode()] == 0)
			{
				customizeBtn.SetActive(false);
				acsrBtn.SetActive(false);
				photoButton.SetActive(false);
			}
			else
			{
				acsrBtn.SetActive(true);
				customizeBtn.SetActive(true);
				photoButton.SetActive(true);
				// The hand sprite under the photo button stays on until everClickedPhotoshoot
				// becomes non-zero.
				if (UberManager.stats[Stat.everClickedPhotoshoot.GetHashCode()] == 0)
				{
					photoButton.transform.Find("Sprt_TutHand").gameObject.SetActive(true);
				}
				else
				{
					photoButton.transform.Find("Sprt_TutHand").gameObject.SetActive(false);
				}
			}
			storageBtn.SetActive(true);
			// loadedMonster is 1-based here, so monster 1 reads monsters[0]. The Eyes select
			// button shows only when that monster has exactly two eyesDef entries; 1 or 3 entries
			// hide it.
			if (((UberManager)GameObject.Find("__UberManager").GetComponent(typeof(UberManager))).monsters[UberManager.loadedMonster - 1].eyesDef.Count != 2)
			{
				acsrSelectBtns[AcsrType.Eyes.GetHashCode()].SetActive(false);
			}
			else
			{
				acsrSelectBtns[AcsrType.Eyes.GetHashCode()].SetActive(true);
			}
		}
		((UISprite)customizeBtn.GetComponent(typeof(UISprite))).spriteName = "btn_customize_main";
		// Along with the customize sprite above, this resets the closed-menu look: the skin and
		// acsr indicators and every slot indicator are hidden.
		skinSelectionIndicator.SetActive(false);
		acsrSelectionIndicator.SetActive(false);
		GameObject slotIndicator;
		int i = 0;
		GameObject[] slotIndicators = acsrCarouselSlInds;
		int count = slotIndicators.Length;
		while (i < count)
		{
			slotIndicator = slotIndicators[i];
			slotIndicator.SetActive(false);
			i++;
		}
	}

	/// <summary>
	/// Toggles a full hide. Each tween is played in the direction given by inCustomizationMenu as
	/// read before it changes, then the flag is set to match. The time scale is 0 while hidden and
	/// 1 when shown, and because WaitForSeconds counts scaled time, the half-second waits in the
	/// other coroutines do not elapse while the scale is 0.
	/// </summary>
	public virtual void HideGUI()
	{
		if (!guiHidden)
		{
			// The item carousel is deactivated before its tween plays; on the show path it is
			// reactivated first.
			itemCarouselTween.gameObject.SetActive(false);
			topLeftHolderTwn.Play(!Statics.inCustomizationMenu);
			topRightHolderTwn.Play(!Statics.inCustomizationMenu);
			customizationBtnsHolderTwn.Play(!Statics.inCustomizationMenu);
			leftHolderTwn.Play(!Statics.inCustomizationMenu);
			customizeBtn.SetActive(false);
			acsrBtn.SetActive(false);
			itemCarouselTween.Play(!Statics.inCustomizationMenu);
			storageBtn.SetActive(false);
			Statics.inCustomizationMenu = true;
			Time.timeScale = 0f;
			guiHidden = true;
		}
		else
		{
			itemCarouselTween.gameObject.SetActive(true);
			topLeftHolderTwn.Play(!Statics.inCustomizationMenu);
			topRightHolderTwn.Play(!Statics.inCustomizationMenu);
			customizationBtnsHolderTwn.Play(!Statics.inCustomizationMenu);
			leftHolderTwn.Play(!Statics.inCustomizationMenu);
			customizeBtn.SetActive(true);
			acsrBtn.SetActive(true);
			itemCarouselTween.Play(!Statics.inCustomizationMenu);
			storageBtn.SetActive(true);
			Statics.inCustomizationMenu = false;
			Time.timeScale = 1f;
			guiHidden = false;
		}
	}

	/// <summary>
	/// Opens the acsr menu if it is closed, otherwise closes it. inAcsrMenu is flipped only after
	/// the tweens start, so each Play(!inAcsrMenu) runs forward when opening and in reverse when
	/// closing. If the customization menu is open, ToggleCustomizationMenu is started; it runs at
	/// once up to its first yield and sets closingCustomizationMenu, which this coroutine then
	/// checks.
	/// </summary>
	public virtual IEnumerator ToggleAcsrMenu()
	{
		// Sums the y of every owned item, so entries with y 2 and 1 give 3. The sum is truncated
		// to int after each addition, so two entries of 0.5 give 0.
		int ownedItemsTotalAmount = 0;
		IEnumerator enumerator = UnityRuntimeServices.GetEnumerator(UberManager.ownedItems);
		while (enumerator.MoveNext())
		{
			Vector2 ownedItem = (Vector2)enumerator.Current;
			ownedItemsTotalAmount = (int)(ownedItemsTotalAmount + ownedItem.y);
			UnityRuntimeServices.Update(enumerator, ownedItem);
		}
		if (!Statics.inAcsrMenu)
		{
			if (Statics.tutorialActive)
			{
				((GUI_Control)GameObject.Find("UI Root").GetComponent(typeof(GUI_Control))).Tutorial();
			}
			// Set before the other toggle starts, so that coroutine sees the acsr menu opening and
			// leaves the item carousel and coins to this one.
			Statics.openingAcsrMenu = true;
			if (Statics.inCustomizationMenu)
			{
				StartCoroutine_Auto(ToggleCustomizationMenu());
			}
			((UISprite)acsrBtn.GetComponent(typeof(UISprite))).spriteName = "menu_button_no_small";
			// The coins holder is activated so its tween can play below. The label is turned on
			// only when the customization menu is neither open nor closing.
			coinsTwn.gameObject.SetActive(true);
			if (!Statics.inCustomizationMenu && !Statics.closingCustomizationMenu)
			{
				coinsLabel.SetActive(true);
			}
			if (UberManager.fv)
			{
				gemsLabel.SetActive(true);
			}
			else
			{
				gemsLabel.SetActive(false);
			}
			// Every acsr carousel starts inactive on open; none shows until
			// SwitchToAcsrCustomization picks one.
			int i = 0;
			UITweener[] tweensToHide = acsrCarouselTwns;
			int hideCount = tweensToHide.Length;
			while (i < hideCount)
			{
				UITweener tween = tweensToHide[i];
				tween.gameObject.SetActive(false);
				i++;
			}
		}
		else
		{
			// Tells a ToggleCustomizationMenu started in the same frame not to play the top
			// holders.
			Statics.closingAcsrMenu = true;
			((UISprite)acsrBtn.GetComponent(typeof(UISprite))).spriteName = "costumize_character_fashion";
			// The item carousel returns only when control is not passing to the customization
			// menu, at least one owned item exists and both tutorial stats equal 1.
			if (!Statics.openingCustomizationMenu && ownedItemsTotalAmount > 0 && UberManager.stats[Stat.everSeenScriptedTutorial.GetHashCode()] == 1 && UberManager.stats[Stat.everSeenTutorial.GetHashCode()] == 1)
			{
				itemCarouselTween.gameObject.SetActive(true);
			}
			// The reset runs as a separate coroutine, and this one waits a frame before playing
			// the closing tweens.
			StartCoroutine_Auto(((GUI_Control)GameObject.Find("UI Root").GetComponent(typeof(GUI_Control))).ResetToLastOwnedCustomizations());
			yield return null;
		}
		// The top holders are skipped while the customization menu is open or closing, since that
		// menu has already moved them.
		if (!Statics.inCustomizationMenu && !Statics.closingCustomizationMenu)
		{
			topLeftHolderTwn.Play(!Statics.inAcsrMenu);
			topRightHolderTwn.Play(!Statics.inAcsrMenu);
		}
		rightHolderTwn.Play(!Statics.inAcsrMenu);
		leftHolderTwn.Play(!Statics.inAcsrMenu);
		if (!Statics.openingCustomizationMenu && ownedItemsTotalAmount > 0 && UberManager.stats[Stat.everSeenScriptedTutorial.GetHashCode()] == 1 && UberManager.stats[Stat.everSeenTutorial.GetHashCode()] == 1)
		{
			itemCarouselTween.Play(!Statics.inAcsrMenu);
		}
		// Coins play only when active, which on close depends on the open path having activated
		// them.
		if (!Statics.openingCustomizationMenu && coinsTwn.gameObject.activeSelf)
		{
			coinsTwn.Play(!Statics.inAcsrMenu);
		}
		int j = 0;
		UITweener[] carouselTweens = acsrCarouselTwns;
		int tweenCount = carouselTweens.Length;
		while (j < tweenCount)
		{
			UITweener tween = carouselTweens[j];
			// Only carousels that are still active are animated.
			if (tween.gameObject.activeSelf)
			{
				tween.Play(!Statics.inAcsrMenu);
			}
			j++;
		}
		acsrSelectionIndicator.SetActive(false);
		// Flipped after the tweens so the directions above reflect the state from before the
		// toggle.
		Statics.inAcsrMenu = !Statics.inAcsrMenu;
		GameObject monsterControlObj = GameObject.Find("__MonsterController");
		// If no __MonsterController object exists, the monster view is left alone.
		if ((bool)monsterControlObj)
		{
			// Returns to default search only when both menus are closed, neither is opening and
			// the view had been switched.
			if (!Statics.inAcsrMenu && !Statics.inCustomizationMenu && !Statics.openingCustomizationMenu && didSwitchToCustomizationView)
			{
				StartCoroutine_Auto(((MonsterController)monsterControlObj.GetComponent(typeof(MonsterController))).GoToDefaultSearch(false));
				didSwitchToCustomizationView = false;
			}
			else if (Statics.inAcsrMenu && !didSwitchToCustomizationView)
			{
				((MonsterController)monsterControlObj.GetComponent(typeof(MonsterController))).GoToCustomizationView();
				didSwitchToCustomizationView = true;
			}
		}
		// GUI_Controllable is lowered for the half-second transition and raised after it. The two
		// changes must stay paired; if this coroutine is stopped during the wait, the increment
		// does not run.
		Statics.GUI_Controllable--;
		yield return new WaitForSeconds(0.5f);
		Statics.GUI_Controllable++;
		Statics.openingAcsrMenu = false;
		Statics.closingAcsrMenu = false;
		// After opening, the item carousel is hidden and the coroutine ends. After closing, the
		// code below deactivates coins and the acsr carousels.
		if (Statics.inAcsrMenu)
		{
			itemCarouselTween.gameObject.SetActive(false);
			yield break;
		}
		// Coins stay active while the customization menu is open or opening, since that menu still
		// shows them.
		if (!Statics.openingCustomizationMenu && !Statics.inCustomizationMenu)
		{
			coinsTwn.gameObject.SetActive(false);
		}
		int k = 0;
		UITweener[] remainingTweens = acsrCarouselTwns;
		int remainingCount = remainingTweens.Length;
		while (k < remainingCount)
		{
			UITweener tween = remainingTweens[k];
			tween.gameObject.SetActive(false);
			k++;
		}
	}

	/// <summary>
	/// Counterpart of ToggleAcsrMenu for the customization menu, with the acsr flags playing the
	/// role the customization flags play there. When opening, it starts on the skin carousel,
	/// points selectionIndicator at skinsBtn and sets up the tutorial hints. When closing, it
	/// resets to the last owned customizations.
	/// </summary>
	public virtual IEnumerator ToggleCustomizationMenu()
	{
		int ownedItemsTotalAmount = 0;
		IEnumerator enumerator = UnityRuntimeServices.GetEnumerator(UberManager.ownedItems);
		while (enumerator.MoveNext())
		{
			Vector2 ownedItem = (Vector2)enumerator.Current;
			ownedItemsTotalAmount = (int)(ownedItemsTotalAmount + ownedItem.y);
			UnityRuntimeServices.Update(enumerator, ownedItem);
		}
		// The acsr indicator is hidden in both directions.
		acsrSelectionIndicator.SetActive(false);
		if (!Statics.inCustomizationMenu)
		{
			if (Statics.tutorialActive)
			{
				((GUI_Control)GameObject.Find("UI Root").GetComponent(typeof(GUI_Control))).Tutorial();
			}
			// Set before ToggleAcsrMenu is started, so that coroutine skips the item carousel and
			// coins.
			Statics.openingCustomizationMenu = true;
			if (Statics.inAcsrMenu)
			{
				StartCoroutine_Auto(ToggleAcsrMenu());
			}
			((UISprite)customizeBtn.GetComponent(typeof(UISprite))).spriteName = "menu_button_no_small";
			// Tutorial hints are set from the current skin before the carousels are shown.
			SetCustomizationTutorials();
			coinsTwn.gameObject.SetActive(true);
			if (!Statics.inAcsrMenu && !Statics.closingAcsrMenu)
			{
				coinsLabel.SetActive(true);
			}
			if (UberManager.fv)
			{
				gemsLabel.SetActive(true);
			}
			else
			{
				gemsLabel.SetActive(false);
			}
			// Opening always starts on the skin carousel with every color carousel inactive, while
			// all four color buttons are activated.
			skinCarouselTwn.gameObject.SetActive(true);
			color_1_CarouselTwn.gameObject.SetActive(false);
			color_2_CarouselTwn.gameObject.SetActive(false);
			color_3_CarouselTwn.gameObject.SetActive(false);
			color_Eye_CarouselTwn.gameObject.SetActive(false);
			skinsBtn.SetActive(true);
			colors_1_Btn.SetActive(true);
			colors_2_Btn.SetActive(true);
			colors_3_Btn.SetActive(true);
			colors_Eye_Btn.SetActive(true);
			selectionIndicator.gameObject.SetActive(true);
			// The tween runs from where the indicator currently is to skinsBtn. ResetToBeginning
			// moves it to the new from, so the later Play(true) animates between the two.
			selectionIndicator.from.y = selectionIndicator.gameObject.transform.localPosition.y;
			selectionIndicator.from.x = selectionIndicator.gameObject.transform.localPosition.x;
			selectionIndicator.to.y = skinsBtn.transform.localPosition.y;
			selectionIndicator.to.x = skinsBtn.transform.localPosition.x;
			((UITweener)selectionIndicator).ResetToBeginning();
		}
		else
		{
			Statics.closingCustomizationMenu = true;
			((UISprite)customizeBtn.GetComponent(typeof(UISprite))).spriteName = "btn_customize_main";
			if (!Statics.openingAcsrMenu && ownedItemsTotalAmount > 0 && UberManager.stats[Stat.everSeenScriptedTutorial.GetHashCode()] == 1 && UberManager.stats[Stat.everSeenTutorial.GetHashCode()] == 1)
			{
				itemCarouselTween.gameObject.SetActive(true);
			}
			StartCoroutine_Auto(((GUI_Control)GameObject.Find("UI Root").GetComponent(typeof(GUI_Control))).ResetToLastOwnedCustomizations());
			yield return null;
		}
		if (!Statics.inAcsrMenu && !Statics.closingAcsrMenu)
		{
			topLeftHolderTwn.Play(!Statics.inCustomizationMenu);
			topRightHolderTwn.Play(!Statics.inCustomizationMenu);
		}
		customizationBtnsHolderTwn.Play(!Statics.inCustomizationMenu);
		if (!Statics.openingAcsrMenu && ownedItemsTotalAmount > 0 && UberManager.stats[Stat.everSeenScriptedTutorial.GetHashCode()] == 1 && UberManager.stats[Stat.everSeenTutorial.GetHashCode()] == 1)
		{
			itemCarouselTween.Play(!Statics.inCustomizationMenu);
		}
		if (!Statics.openingAcsrMenu && coinsTwn.gameObject.activeSelf)
		{
			coinsTwn.Play(!Statics.inCustomizationMenu);
		}
		if (skinCarouselTwn.gameObject.activeSelf)
		{
			skinCarouselTwn.Play(!Statics.inCustomizationMenu);
		}
		if (color_1_CarouselTwn.gameObject.activeSelf)
		{
			color_1_CarouselTwn.Play(!Statics.inCustomizationMenu);
		}
		if (color_2_CarouselTwn.gameObject.activeSelf)
		{
			color_2_CarouselTwn.Play(!Statics.inCustomizationMenu);
		}
		if (color_3_CarouselTwn.gameObject.activeSelf)
		{
			color_3_CarouselTwn.Play(!Statics.inCustomizationMenu);
		}
		if (color_Eye_CarouselTwn.gameObject.activeSelf)
		{
			color_Eye_CarouselTwn.Play(!Statics.inCustomizationMenu);
		}
		((UITweener)selectionIndicator).Play(true);
		// Flipped after the tweens, as in ToggleAcsrMenu.
		Statics.inCustomizationMenu = !Statics.inCustomizationMenu;
		GameObject monsterControlObj = GameObject.Find("__MonsterController");
		if ((bool)monsterControlObj)
		{
			// Uses the same rule as the acsr toggle: return to default search only when both menus
			// are closed and the acsr menu is not opening.
			if (!Statics.inAcsrMenu && !Statics.inCustomizationMenu && !Statics.openingAcsrMenu && didSwitchToCustomizationView)
			{
				StartCoroutine_Auto(((MonsterController)monsterControlObj.GetComponent(typeof(MonsterController))).GoToDefaultSearch(false));
				didSwitchToCustomizationView = false;
			}
			else if (Statics.inCustomizationMenu && !didSwitchToCustomizationView)
			{
				((MonsterController)monsterControlObj.GetComponent(typeof(MonsterController))).GoToCustomizationView();
				didSwitchToCustomizationView = true;
			}
		}
		// Paired lower-and-raise of GUI_Controllable around the half-second transition, as in
		// ToggleAcsrMenu.
		Statics.GUI_Controllable--;
		yield return new WaitForSeconds(0.5f);
		Statics.GUI_Controllable++;
		Statics.openingCustomizationMenu = false;
		Statics.closingCustomizationMenu = false;
		if (Statics.inCustomizationMenu)
		{
			itemCarouselTween.gameObject.SetActive(false);
			yield break;
		}
		// After closing, the button holder and all skin and color carousels are deactivated. Coins
		// are also deactivated unless the acsr menu is open or opening.
		customizationBtnsHolderTwn.gameObject.SetActive(false);
		skinCarouselTwn.gameObject.SetActive(false);
		color_1_CarouselTwn.gameObject.SetActive(false);
		color_2_CarouselTwn.gameObject.SetActive(false);
		color_3_CarouselTwn.gameObject.SetActive(false);
		color_Eye_CarouselTwn.gameObject.SetActive(false);
		if (!Statics.openingAcsrMenu && !Statics.inAcsrMenu)
		{
			coinsTwn.gameObject.SetActive(false);
		}
	}

	/// <summary>
	/// Swaps to the skin carousel unless it is already showing; a tap while it is active does
	/// nothing. Steps: reset to last owned customizations, wait one frame, activate the skin
	/// carousel, move selectionIndicator to skinsBtn, play skin forward and every other active
	/// carousel in reverse, wait half a second, then deactivate the others. The color SwitchTo
	/// coroutines follow the same steps with their own carousel and button.
	/// </summary>
	public virtual IEnumerator SwitchToSkinCustomization()
	{
		if (!skinCarouselTwn.gameObject.activeSelf)
		{
			StartCoroutine_Auto(((GUI_Control)GameObject.Find("UI Root").GetComponent(typeof(GUI_Control))).ResetToLastOwnedCustomizations());
			// The one-frame wait lets the started reset run before the carousels change.
			yield return null;
			skinCarouselTwn.gameObject.SetActive(true);
			selectionIndicator.from.y = selectionIndicator.gameObject.transform.localPosition.y;
			selectionIndicator.to.y = skinsBtn.transform.localPosition.y;
			selectionIndicator.from.x = selectionIndicator.gameObject.transform.localPosition.x;
			selectionIndicator.to.x = skinsBtn.transform.localPosition.x;
			((UITweener)selectionIndicator).ResetToBeginning();
			// Always true right after activation, so the skin carousel plays forward.
			if (skinCarouselTwn.gameObject.activeSelf)
			{
				skinCarouselTwn.Play(true);
			}
			if (color_1_CarouselTwn.gameObject.activeSelf)
			{
				color_1_CarouselTwn.Play(false);
			}
			if (color_2_CarouselTwn.gameObject.activeSelf)
			{
				color_2_CarouselTwn.Play(false);
			}
			if (color_3_CarouselTwn.gameObject.activeSelf)
			{
				color_3_CarouselTwn.Play(false);
			}
			if (color_Eye_CarouselTwn.gameObject.activeSelf)
			{
				color_Eye_CarouselTwn.Play(false);
			}
			int i = 0;
			UITweener[] activeTweens = acsrCarouselTwns;
			int count = activeTweens.Length;
			while (i < count)
			{
				UITweener tween = activeTweens[i];
				if (tween.gameObject.activeSelf)
				{
					tween.Play(false);
				}
				i++;
			}
			((UITweener)selectionIndicator).Play(true);
			Statics.GUI_Controllable--;
			yield return new WaitForSeconds(0.5f);
			Statics.GUI_Controllable++;
			color_1_CarouselTwn.gameObject.SetActive(false);
			color_2_CarouselTwn.gameObject.SetActive(false);
			color_3_CarouselTwn.gameObject.SetActive(false);
			color_Eye_CarouselTwn.gameObject.SetActive(false);
			int j = 0;
			UITweener[] hiddenTweens = acsrCarouselTwns;
			int hiddenCount = hiddenTweens.Length;
			while (j < hiddenCount)
			{
				UITweener tween = hiddenTweens[j];
				tween.gameObject.SetActive(false);
				j++;
			}
		}
	}

	/// <summary>
	/// Same steps as the skin switch, for the acsr carousel at acsrPlaceIdx. That index selects
	/// from acsrCarouselTwns, acsrSelectBtns and acsrCarouselSlInds together, and an index past any
	/// of them throws. The chosen carousel is excluded when others are reversed and deactivated, so
	/// it stays shown.
	/// </summary>
	public virtual IEnumerator SwitchToAcsrCustomization(int acsrPlaceIdx)
	{
		if (!acsrCarouselTwns[acsrPlaceIdx].gameObject.activeSelf)
		{
			StartCoroutine_Auto(((GUI_Control)GameObject.Find("UI Root").GetComponent(typeof(GUI_Control))).ResetToLastOwnedCustomizations());
			yield return null;
			acsrCarouselTwns[acsrPlaceIdx].gameObject.SetActive(true);
			// Unlike selectionIndicator, the acsr indicator jumps by world position instead of
			// being tweened.
			acsrSelectionIndicator.transform.position = acsrSelectBtns[acsrPlaceIdx].transform.position;
			// Only this place's slot indicator is turned on; DidSelectAcsr and OnEnable turn them
			// all off.
			acsrCarouselSlInds[acsrPlaceIdx].SetActive(true);
			if (acsrCarouselTwns[acsrPlaceIdx].gameObject.activeSelf)
			{
				acsrCarouselTwns[acsrPlaceIdx].Play(true);
			}
			if (skinCarouselTwn.gameObject.activeSelf)
			{
				skinCarouselTwn.Play(false);
			}
			if (color_1_CarouselTwn.gameObject.activeSelf)
			{
				color_1_CarouselTwn.Play(false);
			}
			if (color_2_CarouselTwn.gameObject.activeSelf)
			{
				color_2_CarouselTwn.Play(false);
			}
			if (color_3_CarouselTwn.gameObject.activeSelf)
			{
				color_3_CarouselTwn.Play(false);
			}
			if (color_Eye_CarouselTwn.gameObject.activeSelf)
			{
				color_Eye_CarouselTwn.Play(false);
			}
			int i = 0;
			UITweener[] activeTweens = acsrCarouselTwns;
			int count = activeTweens.Length;
			while (i < count)
			{
				UITweener tween = activeTweens[i];
				if (tween != acsrCarouselTwns[acsrPlaceIdx] && tween.gameObject.activeSelf)
				{
					tween.Play(false);
				}
				i++;
			}
			// The indicator is shown after the reverse tweens have started.
			acsrSelectionIndicator.SetActive(true);
			Statics.GUI_Controllable--;
			yield return new WaitForSeconds(0.5f);
			Statics.GUI_Controllable++;
			skinCarouselTwn.gameObject.SetActive(false);
			color_1_CarouselTwn.gameObject.SetActive(false);
			color_2_CarouselTwn.gameObject.SetActive(false);
			color_3_CarouselTwn.gameObject.SetActive(false);
			color_Eye_CarouselTwn.gameObject.SetActive(false);
			int j = 0;
			UITweener[] hiddenTweens = acsrCarouselTwns;
			int hiddenCount = hiddenTweens.Length;
			while (j < hiddenCount)
			{
				UITweener tween = hiddenTweens[j];
				if (tween != acsrCarouselTwns[acsrPlaceIdx])
				{
					tween.gameObject.SetActive(false);
				}
				j++;
			}
		}
	}

	/// <summary>
	/// Color group 1 version of the skin switch. It first calls DidSwitchToColor(1), which hides
	/// colorSelectTuts[0] and stores doneColorSelectTut.
	/// </summary>
	public virtual IEnumerator SwitchToColor_1_Customization()
	{
		if (!color_1_CarouselTwn.gameObject.activeSelf)
		{
			DidSwitchToColor(1);
			StartCoroutine_Auto(((GUI_Control)GameObject.Find("UI Root").GetComponent(typeof(GUI_Control))).ResetToLastOwnedCustomizations());
			yield return null;
			color_1_CarouselTwn.gameObject.SetActive(true);
			selectionIndicator.from.y = selectionIndicator.gameObject.transform.localPosition.y;
			selectionIndicator.to.y = colors_1_Btn.transform.localPosition.y;
			selectionIndicator.from.x = selectionIndicator.gameObject.transform.localPosition.x;
			selectionIndicator.to.x = colors_1_Btn.transform.localPosition.x;
			((UITweener)selectionIndicator).ResetToBeginning();
			if (skinCarouselTwn.gameObject.activeSelf)
			{
				skinCarouselTwn.Play(false);
			}
			if (color_1_CarouselTwn.gameObject.activeSelf)
			{
				color_1_CarouselTwn.Play(true);
			}
			if (color_2_CarouselTwn.gameObject.activeSelf)
			{
				color_2_CarouselTwn.Play(false);
			}
			if (color_3_CarouselTwn.gameObject.activeSelf)
			{
				color_3_CarouselTwn.Play(false);
			}
			if (color_Eye_CarouselTwn.gameObject.activeSelf)
			{
				color_Eye_CarouselTwn.Play(false);
			}
			int i = 0;
			UITweener[] activeTweens = acsrCarouselTwns;
			int count = activeTweens.Length;
			while (i < count)
			{
				UITweener tween = activeTweens[i];
				if (tween.gameObject.activeSelf)
				{
					tween.Play(false);
				}
				i++;
			}
			((UITweener)selectionIndicator).Play(true);
			Statics.GUI_Controllable--;
			yield return new WaitForSeconds(0.5f);
			Statics.GUI_Controllable++;
			// Only the carousels other than color 1 are deactivated, so the target stays shown.
			skinCarouselTwn.gameObject.SetActive(false);
			color_2_CarouselTwn.gameObject.SetActive(false);
			color_3_CarouselTwn.gameObject.SetActive(false);
			color_Eye_CarouselTwn.gameObject.SetActive(false);
			int j = 0;
			UITweener[] hiddenTweens = acsrCarouselTwns;
			int hiddenCount = hiddenTweens.Length;
			while (j < hiddenCount)
			{
				UITweener tween = hiddenTweens[j];
				tween.gameObject.SetActive(false);
				j++;
			}
		}
	}

	/// <summary>
	/// Group 2 variant: it hides colorSelectTuts[1] and targets colors_2_Btn and
	/// color_2_CarouselTwn.
	/// </summary>
	public virtual IEnumerator SwitchToColor_2_Customization()
	{
		if (!color_2_CarouselTwn.gameObject.activeSelf)
		{
			DidSwitchToColor(2);
			StartCoroutine_Auto(((GUI_Control)GameObject.Find("UI Root").GetComponent(typeof(GUI_Control))).ResetToLastOwnedCustomizations());
			yield return null;
			color_2_CarouselTwn.gameObject.SetActive(true);
			selectionIndicator.from.y = selectionIndicator.gameObject.transform.localPosition.y;
			selectionIndicator.to.y = colors_2_Btn.transform.localPosition.y;
			selectionIndicator.from.x = selectionIndicator.gameObject.transform.localPosition.x;
			selectionIndicator.to.x = colors_2_Btn.transform.localPosition.x;
			((UITweener)selectionIndicator).ResetToBeginning();
			if (skinCarouselTwn.gameObject.activeSelf)
			{
				skinCarouselTwn.Play(false);
			}
			if (color_1_CarouselTwn.gameObject.activeSelf)
			{
				color_1_CarouselTwn.Play(false);
			}
			if (color_2_CarouselTwn.gameObject.activeSelf)
			{
				color_2_CarouselTwn.Play(true);
			}
			if (color_3_CarouselTwn.gameObject.activeSelf)
			{
				color_3_CarouselTwn.Play(false);
			}
			if (color_Eye_CarouselTwn.gameObject.activeSelf)
			{
				color_Eye_CarouselTwn.Play(false);
			}
			int i = 0;
			UITweener[] activeTweens = acsrCarouselTwns;
			int count = activeTweens.Length;
			while (i < count)
			{
				UITweener tween = activeTweens[i];
				if (tween.gameObject.activeSelf)
				{
					tween.Play(false);
				}
				i++;
			}
			((UITweener)selectionIndicator).Play(true);
			Statics.GUI_Controllable--;
			yield return new WaitForSeconds(0.5f);
			Statics.GUI_Controllable++;
			skinCarouselTwn.gameObject.SetActive(false);
			color_1_CarouselTwn.gameObject.SetActive(false);
			color_3_CarouselTwn.gameObject.SetActive(false);
			color_Eye_CarouselTwn.gameObject.SetActive(false);
			int j = 0;
			UITweener[] hiddenTweens = acsrCarouselTwns;
			int hiddenCount = hiddenTweens.Length;
			while (j < hiddenCount)
			{
				UITweener tween = hiddenTweens[j];
				tween.gameObject.SetActive(false);
				j++;
			}
		}
	}

	/// <summary>
	/// Group 3 variant: it hides colorSelectTuts[2] and targets colors_3_Btn and
	/// color_3_CarouselTwn.
	/// </summary>
	public virtual IEnumerator SwitchToColor_3_Customization()
	{
		if (!color_3_CarouselTwn.gameObject.activeSelf)
		{
			DidSwitchToColor(3);
			StartCoroutine_Auto(((GUI_Control)GameObject.Find("UI Root").GetComponent(typeof(GUI_Control))).ResetToLastOwnedCustomizations());
			yield return null;
			color_3_CarouselTwn.gameObject.SetActive(true);
			selectionIndicator.from.y = selectionIndicator.gameObject.transform.localPosition.y;
			selectionIndicator.to.y = colors_3_Btn.transform.localPosition.y;
			selectionIndicator.from.x = selectionIndicator.gameObject.transform.localPosition.x;
			selectionIndicator.to.x = colors_3_Btn.transform.localPosition.x;
			((UITweener)selectionIndicator).ResetToBeginning();
			if (skinCarouselTwn.gameObject.activeSelf)
			{
				skinCarouselTwn.Play(false);
			}
			if (color_1_CarouselTwn.gameObject.activeSelf)
			{
				color_1_CarouselTwn.Play(false);
			}
			if (color_2_CarouselTwn.gameObject.activeSelf)
			{
				color_2_CarouselTwn.Play(false);
			}
			if (color_3_CarouselTwn.gameObject.activeSelf)
			{
				color_3_CarouselTwn.Play(true);
			}
			if (color_Eye_CarouselTwn.gameObject.activeSelf)
			{
				color_Eye_CarouselTwn.Play(false);
			}
			int i = 0;
			UITweener[] activeTweens = acsrCarouselTwns;
			int count = activeTweens.Length;
			while (i < count)
			{
				UITweener tween = activeTweens[i];
				if (tween.gameObject.activeSelf)
				{
					tween.Play(false);
				}
				i++;
			}
			((UITweener)selectionIndicator).Play(true);
			Statics.GUI_Controllable--;
			yield return new WaitForSeconds(0.5f);
			Statics.GUI_Controllable++;
			skinCarouselTwn.gameObject.SetActive(false);
			color_1_CarouselTwn.gameObject.SetActive(false);
			color_2_CarouselTwn.gameObject.SetActive(false);
			color_Eye_CarouselTwn.gameObject.SetActive(false);
			int j = 0;
			UITweener[] hiddenTweens = acsrCarouselTwns;
			int hiddenCount = hiddenTweens.Length;
			while (j < hiddenCount)
			{
				UITweener tween = hiddenTweens[j];
				tween.gameObject.SetActive(false);
				j++;
			}
		}
	}

	/// <summary>
	/// Eye variant, passing group 4, so colorSelectTuts[3] is hidden.
	/// </summary>
	public virtual IEnumerator SwitchToColor_Eye_Customization()
	{
		if (!color_Eye_CarouselTwn.gameObject.activeSelf)
		{
			DidSwitchToColor(4);
			StartCoroutine_Auto(((GUI_Control)GameObject.Find("UI Root").GetComponent(typeof(GUI_Control))).ResetToLastOwnedCustomizations());
			yield return null;
			color_Eye_CarouselTwn.gameObject.SetActive(true);
			selectionIndicator.from.y = selectionIndicator.gameObject.transform.localPosition.y;
			selectionIndicator.from.x = selectionIndicator.gameObject.transform.localPosition.x;
			selectionIndicator.to.y = colors_Eye_Btn.transform.localPosition.y;
			selectionIndicator.to.x = colors_Eye_Btn.transform.localPosition.x;
			((UITweener)selectionIndicator).ResetToBeginning();
			if (skinCarouselTwn.gameObject.activeSelf)
			{
				skinCarouselTwn.Play(false);
			}
			if (color_1_CarouselTwn.gameObject.activeSelf)
			{
				color_1_CarouselTwn.Play(false);
			}
			if (color_2_CarouselTwn.gameObject.activeSelf)
			{
				color_2_CarouselTwn.Play(false);
			}
			if (color_3_CarouselTwn.gameObject.activeSelf)
			{
				color_3_CarouselTwn.Play(false);
			}
			if (color_Eye_CarouselTwn.gameObject.activeSelf)
			{
				color_Eye_CarouselTwn.Play(true);
			}
			int i = 0;
			UITweener[] activeTweens = acsrCarouselTwns;
			int count = activeTweens.Length;
			while (i < count)
			{
				UITweener tween = activeTweens[i];
				if (tween.gameObject.activeSelf)
				{
					tween.Play(false);
				}
				i++;
			}
			((UITweener)selectionIndicator).Play(true);
			Statics.GUI_Controllable--;
			yield return new WaitForSeconds(0.5f);
			Statics.GUI_Controllable++;
			skinCarouselTwn.gameObject.SetActive(false);
			color_1_CarouselTwn.gameObject.SetActive(false);
			color_2_CarouselTwn.gameObject.SetActive(false);
			color_3_CarouselTwn.gameObject.SetActive(false);
			int j = 0;
			UITweener[] hiddenTweens = acsrCarouselTwns;
			int hiddenCount = hiddenTweens.Length;
			while (j < hiddenCount)
			{
				UITweener tween = hiddenTweens[j];
				tween.gameObject.SetActive(false);
				j++;
			}
		}
	}

	/// <summary>
	/// Configures color button 1. With setToFocusedClr false, the swatch is tinted toColor and the
	/// no-color overlay shows when the button is disabled. With it true, tint and overlay are left
	/// as they are and the color 1 carousel re-focuses its current button instead. Disabling clears
	/// the button's event name and swaps its sound clip; enabling sets the event to the name of the
	/// matching SwitchTo coroutine.
	/// </summary>
	public virtual void SetColor_1_Btn(bool isEnabled, Color toColor, bool setToFocusedClr)
	{
		if (!setToFocusedClr)
		{
			((UIWidget)colors_1_Btn.transform.Find("SprtColor_01").gameObject.GetComponent(typeof(UIWidget))).color = toColor;
			colors_1_Btn.transform.Find("SprtNoColor_01").gameObject.SetActive(!isEnabled);
		}
		else
		{
			// The carousel is kept in the shared field; toColor is not used on this path.
			relevantCarousel = (GUI_Carousel)color_1_CarouselTwn.gameObject.GetComponent(typeof(GUI_Carousel));
			relevantCarousel.FocusBtn(relevantCarousel.focusedBtn);
		}
		if (!isEnabled)
		{
			((GUI_ButtonEvent)colors_1_Btn.GetComponent(typeof(GUI_ButtonEvent))).@event = string.Empty;
			((UIPlaySound)colors_1_Btn.GetComponent(typeof(UIPlaySound))).audioClip = SoundManager.Load("Tup_09");
		}
		else
		{
			((GUI_ButtonEvent)colors_1_Btn.GetComponent(typeof(GUI_ButtonEvent))).@event = "SwitchToColor_1_Customization";
			((UIPlaySound)colors_1_Btn.GetComponent(typeof(UIPlaySound))).audioClip = SoundManager.Load("popup_open_32_menuButton");
		}
	}

	/// <summary>
	/// Same as SetColor_1_Btn for button 2, except the event and sound are set before the visuals.
	/// </summary>
	public virtual void SetColor_2_Btn(bool isEnabled, Color toColor, bool setToFocusedClr)
	{
		if (!isEnabled)
		{
			((GUI_ButtonEvent)colors_2_Btn.GetComponent(typeof(GUI_ButtonEvent))).@event = string.Empty;
			((UIPlaySound)colors_2_Btn.GetComponent(typeof(UIPlaySound))).audioClip = SoundManager.Load("Tup_09");
		}
		else
		{
			((GUI_ButtonEvent)colors_2_Btn.GetComponent(typeof(GUI_ButtonEvent))).@event = "SwitchToColor_2_Customization";
			((UIPlaySound)colors_2_Btn.GetComponent(typeof(UIPlaySound))).audioClip = SoundManager.Load("popup_open_32_menuButton");
		}
		if (!setToFocusedClr)
		{
			((UIWidget)colors_2_Btn.transform.Find("SprtColor_02").gameObject.GetComponent(typeof(UIWidget))).color = toColor;
			colors_2_Btn.transform.Find("SprtNoColor_02").gameObject.SetActive(!isEnabled);
		}
		else
		{
			relevantCarousel = (GUI_Carousel)color_2_CarouselTwn.gameObject.GetComponent(typeof(GUI_Carousel));
			relevantCarousel.FocusBtn(relevantCarousel.focusedBtn);
		}
	}

	/// <summary>
	/// Same as SetColor_2_Btn for button 3 and the color 3 carousel.
	/// </summary>
	public virtual void SetColor_3_Btn(bool isEnabled, Color toColor, bool setToFocusedClr)
	{
		if (!isEnabled)
		{
			((GUI_ButtonEvent)colors_3_Btn.GetComponent(typeof(GUI_ButtonEvent))).@event = string.Empty;
			((UIPlaySound)colors_3_Btn.GetComponent(typeof(UIPlaySound))).audioClip = SoundManager.Load("Tup_09");
		}
		else
		{
			((GUI_ButtonEvent)colors_3_Btn.GetComponent(typeof(GUI_ButtonEvent))).@event = "SwitchToColor_3_Customization";
			((UIPlaySound)colors_3_Btn.GetComponent(typeof(UIPlaySound))).audioClip = SoundManager.Load("popup_open_32_menuButton");
		}
		if (!setToFocusedClr)
		{
			((UIWidget)colors_3_Btn.transform.Find("SprtColor_03").gameObject.GetComponent(typeof(UIWidget))).color = toColor;
			colors_3_Btn.transform.Find("SprtNoColor_03").gameObject.SetActive(!isEnabled);
		}
		else
		{
			relevantCarousel = (GUI_Carousel)color_3_CarouselTwn.gameObject.GetComponent(typeof(GUI_Carousel));
			relevantCarousel.FocusBtn(relevantCarousel.focusedBtn);
		}
	}

	/// <summary>
	/// Same as SetColor_2_Btn for the eye color button and carousel.
	/// </summary>
	public virtual void SetColor_Eye_Btn(bool isEnabled, Color toColor, bool setToFocusedClr)
	{
		if (!isEnabled)
		{
			((GUI_ButtonEvent)colors_Eye_Btn.GetComponent(typeof(GUI_ButtonEvent))).@event = string.Empty;
			((UIPlaySound)colors_Eye_Btn.GetComponent(typeof(UIPlaySound))).audioClip = SoundManager.Load("Tup_09");
		}
		else
		{
			((GUI_ButtonEvent)colors_Eye_Btn.GetComponent(typeof(GUI_ButtonEvent))).@event = "SwitchToColor_Eye_Customization";
			((UIPlaySound)colors_Eye_Btn.GetComponent(typeof(UIPlaySound))).audioClip = SoundManager.Load("popup_open_32_menuButton");
		}
		if (!setToFocusedClr)
		{
			((UIWidget)colors_Eye_Btn.transform.Find("SprtColor_Eye").gameObject.GetComponent(typeof(UIWidget))).color = toColor;
			colors_Eye_Btn.transform.Find("SprtNoColor_Eye").gameObject.SetActive(!isEnabled);
		}
		else
		{
			relevantCarousel = (GUI_Carousel)color_Eye_CarouselTwn.gameObject.GetComponent(typeof(GUI_Carousel));
			relevantCarousel.FocusBtn(relevantCarousel.focusedBtn);
		}
	}

	/// <summary>
	/// Fills the message popup for one purchase and plays it in, using only the first true flag
	/// among buyingSkin, buyingColor and buyingAcsr. Under UberManager.fv, an item with fvCoinPrice
	/// above 0 costs that many coins, otherwise gemPrice gems; without fv it costs coinPrice coins.
	/// Example: fv, fvCoinPrice 0, gemPrice 5 and 3 gems shows NotEnoughGems, hides Btn_Yes and
	/// sets buying to None.
	/// </summary>
	public virtual void ShowRusr(bool buyingSkin, bool buyingColor, bool buyingAcsr, CustomSkin skinDef, CustomColor colorDef, CustomAcsr acsrDef)
	{
		GameObject label = message.transform.Find("Lbl_Message").gameObject;
		GameObject btn_yes = message.transform.Find("Btn_Yes").gameObject;
		// If no flag is set, price stays 0 and isCoin false, so the gem branch runs with none of
		// the item assignments.
		int price = default(int);
		bool isCoin = false;
		if (buyingSkin)
		{
			if (UberManager.fv)
			{
				if (skinDef.fvCoinPrice > 0)
				{
					price = skinDef.fvCoinPrice;
					isCoin = true;
				}
				else
				{
					price = skinDef.gemPrice;
					isCoin = false;
				}
			}
			else
			{
				price = skinDef.coinPrice;
				isCoin = true;
			}
		}
		else if (buyingColor)
		{
			if (UberManager.fv)
			{
				if (colorDef.fvCoinPrice > 0)
				{
					price = colorDef.fvCoinPrice;
					isCoin = true;
				}
				else
				{
					price = colorDef.gemPrice;
					isCoin = false;
				}
			}
			else
			{
				price = colorDef.coinPrice;
				isCoin = true;
			}
		}
		else if (buyingAcsr)
		{
			if (UberManager.fv)
			{
				if (acsrDef.fvCoinPrice > 0)
				{
					price = acsrDef.fvCoinPrice;
					isCoin = true;
				}
				else
				{
					price = acsrDef.gemPrice;
					isCoin = false;
				}
			}
			else
			{
				price = acsrDef.coinPrice;
				isCoin = true;
			}
		}
		// The yes button is shown by default and hidden again only on the not-enough paths; its
		// argument is reset to 0 each time.
		btn_yes.SetActive(true);
		((GUI_ButtonEvent)btn_yes.GetComponent(typeof(GUI_ButtonEvent))).argument = 0;
		GUI_ItemConfirmPchsButton btnPURCH = (GUI_ItemConfirmPchsButton)btn_yes.GetComponent(typeof(GUI_ItemConfirmPchsButton));
		if (isCoin)
		{
			// An equal balance is enough: price 10 with 10 coins passes.
			if (price <= UberManager.stats[Stat.coins.GetHashCode()])
			{
				((GUI_Label)label.GetComponent(typeof(GUI_Label))).label = LabelText.BuyForCoins;
				((GUI_Label)label.GetComponent(typeof(GUI_Label))).SetText();
				if (buyingSkin)
				{
					btnPURCH.skinDef = skinDef;
					btnPURCH.buying = BuyItemType.CustomSkin;
					// The replacements start as coroutines after SetText, swapping "*" for a label
					// entry chosen by item kind and "#" for the price.
					StartCoroutine_Auto(((GUI_Label)label.GetComponent(typeof(GUI_Label))).Replace("*", GUI_LabelReader.labels[50], false));
					StartCoroutine_Auto(((GUI_Label)label.GetComponent(typeof(GUI_Label))).Replace("#", price.ToString(), false));
				}
				else if (buyingColor)
				{
					btnPURCH.colorDef = colorDef;
					btnPURCH.buying = BuyItemType.CustomColor;
					StartCoroutine_Auto(((GUI_Label)label.GetComponent(typeof(GUI_Label))).Replace("*", GUI_LabelReader.labels[51], false));
					StartCoroutine_Auto(((GUI_Label)label.GetComponent(typeof(GUI_Label))).Replace("#", price.ToString(), false));
				}
				else if (buyingAcsr)
				{
					btnPURCH.acsrDef = acsrDef;
					btnPURCH.buying = BuyItemType.CustomAcsr;
					StartCoroutine_Auto(((GUI_Label)label.GetComponent(typeof(GUI_Label))).Replace("*", GUI_LabelReader.labels[65], false));
					StartCoroutine_Auto(((GUI_Label)label.GetComponent(typeof(GUI_Label))).Replace("#", price.ToString(), false));
				}
			}
			else
			{
				btn_yes.SetActive(false);
				((GUI_Label)label.GetComponent(typeof(GUI_Label))).label = LabelText.NotEnoughCoins;
				((GUI_Label)label.GetComponent(typeof(GUI_Label))).SetText();
				btnPURCH.buying = BuyItemType.None;
			}
		}
		else if (price <= UberManager.stats[Stat.gems.GetHashCode()])
		{
			((GUI_Label)label.GetComponent(typeof(GUI_Label))).label = LabelText.BuyForGems;
			((GUI_Label)label.GetComponent(typeof(GUI_Label))).SetText();
			if (buyingSkin)
			{
				btnPURCH.buying = BuyItemType.CustomSkin;
				btnPURCH.skinDef = skinDef;
				StartCoroutine_Auto(((GUI_Label)label.GetComponent(typeof(GUI_Label))).Replace("*", GUI_LabelReader.labels[50], false));
				StartCoroutine_Auto(((GUI_Label)label.GetComponent(typeof(GUI_Label))).Replace("#", price.ToString(), false));
			}
			else if (buyingColor)
			{
				btnPURCH.buying = BuyItemType.CustomColor;
				btnPURCH.colorDef = colorDef;
				StartCoroutine_Auto(((GUI_Label)label.GetComponent(typeof(GUI_Label))).Replace("*", GUI_LabelReader.labels[51], false));
				StartCoroutine_Auto(((GUI_Label)label.GetComponent(typeof(GUI_Label))).Replace("#", price.ToString(), false));
			}
			else if (buyingAcsr)
			{
				btnPURCH.buying = BuyItemType.CustomAcsr;
				btnPURCH.acsrDef = acsrDef;
				StartCoroutine_Auto(((GUI_Label)label.GetComponent(typeof(GUI_Label))).Replace("*", GUI_LabelReader.labels[65], false));
				StartCoroutine_Auto(((GUI_Label)label.GetComponent(typeof(GUI_Label))).Replace("#", price.ToString(), false));
			}
		}
		else
		{
			btn_yes.SetActive(false);
			((GUI_Label)label.GetComponent(typeof(GUI_Label))).label = LabelText.NotEnoughGems;
			((GUI_Label)label.GetComponent(typeof(GUI_Label))).SetText();
			btnPURCH.buying = BuyItemType.None;
		}
		// The scale tween is reset to grow from 0.1 to full size before the popup is activated and
		// played.
		TweenScale messageTween = null;
		messageTween = (TweenScale)message.GetComponent(typeof(TweenScale));
		messageTween.from = new Vector3(0.1f, 0.1f, 0.1f);
		messageTween.to = new Vector3(1f, 1f, 1f);
		message.SetActive(true);
		((UIPlayTween)message.GetComponent(typeof(UIPlayTween))).Play(true);
	}

	/// <summary>
	/// Plays the popup tween in reverse only when the popup is active.
	/// </summary>
	public virtual void HideRusr()
	{
		if (message.activeSelf)
		{
			((UIPlayTween)message.GetComponent(typeof(UIPlayTween))).Play(false);
		}
	}

	/// <summary>
	/// Marks the color bought in the table for its group; groups other than 1 to 4 mark nothing.
	/// Then every active color carousel re-focuses its focused button and refreshes the button at
	/// the color's index in orderedButtons. That index is applied to whichever carousels are
	/// active, not only the one matching the group.
	/// </summary>
	public virtual void BoughtColor(CustomColor colorDef)
	{
		int bColorIndex = colorDef.colorIndex;
		int bColorGroup = colorDef.colorGroup;
		if (bColorGroup == 1)
		{
			CustomizationColors.customColors[bColorIndex].isBought = true;
		}
		else if (bColorGroup == 2)
		{
			CustomizationColors.customColors_2[bColorIndex].isBought = true;
		}
		else if (bColorGroup == 3)
		{
			CustomizationColors.customColors_3[bColorIndex].isBought = true;
		}
		else if (bColorGroup == 4)
		{
			CustomizationColors.customColors_Eye[bColorIndex].isBought = true;
		}
		// This local hides the field of the same name.
		GUI_Carousel relevantCarousel = null;
		if (color_1_CarouselTwn.gameObject.activeSelf)
		{
			relevantCarousel = (GUI_Carousel)color_1_CarouselTwn.gameObject.GetComponent(typeof(GUI_Carousel));
			relevantCarousel.FocusBtn(relevantCarousel.focusedBtn);
			((GUI_ColorBtn)relevantCarousel.orderedButtons[bColorIndex].GetComponent(typeof(GUI_ColorBtn))).SetColorBtn();
		}
		if (color_2_CarouselTwn.gameObject.activeSelf)
		{
			relevantCarousel = (GUI_Carousel)color_2_CarouselTwn.gameObject.GetComponent(typeof(GUI_Carousel));
			relevantCarousel.FocusBtn(relevantCarousel.focusedBtn);
			((GUI_ColorBtn)relevantCarousel.orderedButtons[bColorIndex].GetComponent(typeof(GUI_ColorBtn))).SetColorBtn();
		}
		if (color_3_CarouselTwn.gameObject.activeSelf)
		{
			relevantCarousel = (GUI_Carousel)color_3_CarouselTwn.gameObject.GetComponent(typeof(GUI_Carousel));
			relevantCarousel.FocusBtn(relevantCarousel.focusedBtn);
			((GUI_ColorBtn)relevantCarousel.orderedButtons[bColorIndex].GetComponent(typeof(GUI_ColorBtn))).SetColorBtn();
		}
		if (color_Eye_CarouselTwn.gameObject.activeSelf)
		{
			relevantCarousel = (GUI_Carousel)color_Eye_CarouselTwn.gameObject.GetComponent(typeof(GUI_Carousel));
			relevantCarousel.FocusBtn(relevantCarousel.focusedBtn);
			((GUI_ColorBtn)relevantCarousel.orderedButtons[bColorIndex].GetComponent(typeof(GUI_ColorBtn))).SetColorBtn();
		}
	}

	/// <summary>
	/// Marks the skin bought and re-focuses the skin carousel only when it is active; its focused
	/// button is refreshed either way.
	/// </summary>
	public virtual void BoughtSkin(int skinIndex)
	{
		CustomizationSkins.customSkins[skinIndex].isBought = true;
		GUI_Carousel relevantCarousel = null;
		relevantCarousel = (GUI_Carousel)skinCarouselTwn.gameObject.GetComponent(typeof(GUI_Carousel));
		if (skinCarouselTwn.gameObject.activeSelf)
		{
			relevantCarousel.FocusBtn(relevantCarousel.focusedBtn);
		}
		((GUI_SkinBtn)relevantCarousel.focusedBtn.GetComponent(typeof(GUI_SkinBtn))).SetSkinBtn();
	}

	/// <summary>
	/// The item's place, through GetHashCode, picks which acsr carousel to refresh. As with skins,
	/// the re-focus needs the carousel active, but the focused button is always refreshed.
	/// </summary>
	public virtual void BoughtAcsr(int acsrIndex)
	{
		CustomizationAccessories.customAcsrs[acsrIndex].isBought = true;
		GUI_Carousel relevantCarousel = null;
		relevantCarousel = (GUI_Carousel)acsrCarouselTwns[CustomizationAccessories.customAcsrs[acsrIndex].place.GetHashCode()].gameObject.GetComponent(typeof(GUI_Carousel));
		if (relevantCarousel.gameObject.activeSelf)
		{
			relevantCarousel.FocusBtn(relevantCarousel.focusedBtn);
		}
		((GUI_AcsrBtn)relevantCarousel.focusedBtn.GetComponent(typeof(GUI_AcsrBtn))).SetAcsrBtn();
	}

	/// <summary>
	/// Reads the saved skin for the loaded monster, which is 1-based, so monster 1 reads entry 0.
	/// Skin 0 shows the skin selection indicator and hides all color hints; any other skin hides
	/// the indicator and leaves the hints to CheckColorSelectTuts. The skin tutorial object shows
	/// until doneSkinSelectTut is non-zero.
	/// </summary>
	public virtual void SetCustomizationTutorials()
	{
		int currentSkinIndex = RuntimeServices.UnboxInt32(UberManager.customSavedSkins_Ints[UberManager.loadedMonster - 1]);
		if (currentSkinIndex == 0)
		{
			skinSelectionIndicator.SetActive(true);
			ActivateColorSelTuts(false);
		}
		else
		{
			skinSelectionIndicator.SetActive(false);
			CheckColorSelectTuts();
		}
		if (UberManager.stats[Stat.doneSkinSelectTut.GetHashCode()] == 0)
		{
			skinTutSelect.SetActive(true);
		}
		else
		{
			skinTutSelect.SetActive(false);
		}
	}

	/// <summary>
	/// Hides every acsr slot indicator once a choice is made.
	/// </summary>
	public virtual void DidSelectAcsr()
	{
		GameObject slotIndicator;
		int i = 0;
		GameObject[] slotIndicators = acsrCarouselSlInds;
		int count = slotIndicators.Length;
		while (i < count)
		{
			slotIndicator = slotIndicators[i];
			slotIndicator.SetActive(false);
			i++;
		}
	}

	/// <summary>
	/// A skin index above 0 finishes the skin tutorial: indicator and hint are hidden,
	/// doneSkinSelectTut is stored as 1, and color hints show if that tutorial is not done. Index 0
	/// or below only hides the color hints, matching SetCustomizationTutorials for skin 0.
	/// </summary>
	public virtual void DidSelectSkin(int skinIdx)
	{
		if (skinIdx > 0)
		{
			skinSelectionIndicator.SetActive(false);
			UberManager.stats[Stat.doneSkinSelectTut.GetHashCode()] = 1f;
			skinTutSelect.SetActive(false);
			CheckColorSelectTuts();
		}
		else
		{
			ActivateColorSelTuts(false);
		}
	}

	/// <summary>
	/// Color hints show while doneColorSelectTut is 0.
	/// </summary>
	public virtual void CheckColorSelectTuts()
	{
		if (UberManager.stats[Stat.doneColorSelectTut.GetHashCode()] == 0)
		{
			ActivateColorSelTuts(true);
		}
		else
		{
			ActivateColorSelTuts(false);
		}
	}

	/// <summary>
	/// colorGroup 1 to 4 maps to colorSelectTuts[0] to [3]. Only that hint is hidden here, but the
	/// stored stat makes later CheckColorSelectTuts calls hide them all.
	/// </summary>
	public virtual void DidSwitchToColor(int colorGroup)
	{
		colorSelectTuts[colorGroup - 1].SetActive(false);
		UberManager.stats[Stat.doneColorSelectTut.GetHashCode()] = 1f;
	}

	/// <summary>
	/// Sets every hint in colorSelectTuts to the same state.
	/// </summary>
	public virtual void ActivateColorSelTuts(bool toActive)
	{
		GameObject tutorial;
		int i = 0;
		GameObject[] tutorials = colorSelectTuts;
		int count = tutorials.Length;
		while (i < count)
		{
			tutorial = tutorials[i];
			tutorial.SetActive(toActive);
			i++;
		}
	}

	public virtual void Main()
	{
	}
}
