/*
 * Runs the storage-clearing animation and the rating prompt as coroutines of the GUI controller.
 * ClearBugsSeq reveals the collected coins and scrolls the storage list. It then removes rows top
 * to bottom while tallying coins, gems and items, and writes the totals into UberManager. Input
 * stays blocked by the shared Statics counters for the whole run. FlutterDiscoBugsSeq plays random
 * idle animations on visible bugs while the bugs menu is open. PromptForRating opens the Rate
 * container while promptedRating is unset, and RateYesSeq answers a yes, clears that flag and goes
 * back a menu.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Random = UnityEngine.Random;


public partial class GUI_Control : MonoBehaviour
{
	public IEnumerator ClearBugsSeq(GUI_Container cont)
	{
		// Control is locked by decrementing these shared counters and unlocked by incrementing
		// them at the end; the sequence has no early exit, so any added exit must restore both.
		Statics.canControl--;
		Statics.GUI_Controllable--;
		//hide tut
		(menuContainers[(int)Containers.Storage].GetComponent(typeof(GUI_Storage)) as GUI_Storage).HideItemUnlockTut();
		(menuContainers[(int)Containers.Storage].GetComponent(typeof(GUI_Storage)) as GUI_Storage).HideItemGetTut();

		UberManager.stats[(int)Stat.totalClearedTimes] += 1;
		// Emptied here so the merge loop near the end only sees items from this clear.
		UberManager.gainedItems.Clear();

		List<Vector2> itemTypeAmt = new List<Vector2>();
		UberManager.bugsClearedLastTime = 0;
		int clearCoins = 0;
		int clearGems = 0;

		yield return new WaitForSeconds(0.5f);

		// Fades both placeholder materials from their current alpha up to opaque by adding frame
		// time, so from zero it takes about one second.
		float coinAlpha = bugCoinActiveMtl.color.a;
		while (coinAlpha < 1) {
			coinAlpha += RealTime.deltaTime;
			Color coinColor = bugCoinActiveMtl.color;
			coinColor.a = coinAlpha;
			bugCoinActiveMtl.color = coinColor;
			Color gemColor = bugGemActiveMtl.color;
			gemColor.a = coinAlpha;
			bugGemActiveMtl.color = gemColor;
			yield return null;
		}

		foreach (GameObject coinObj in guiBugActiveCoins) {
			if (coinObj) {
				GUI_BugCoin coinScript = coinObj.GetComponent(typeof(GUI_BugCoin)) as GUI_BugCoin;
				// The item index encodes the coin kind: zero or more is an item, -2 is a gem, and
				// anything else is treated as a coin.
				if (coinScript.itemTypeIndex >= 0) {
					//item - set alpha to 1
					coinScript.SetSpriteAlpha(1f);
				}
				else if (coinScript.itemTypeIndex == -2) {
					//gem
					(coinObj.GetComponent(typeof(GUI_BugCoin)) as GUI_BugCoin).ChangeMtl(realGemMtl);
				}
				else {
					//coin
					(coinObj.GetComponent(typeof(GUI_BugCoin)) as GUI_BugCoin).ChangeMtl(realCoinMtl);
				}
			}
		}

		SoundManager.PlaySFX(SoundManager.Load("Vinyl record scratch - 5"), 1f, 1f);


		//Stop music
		if (UberManager.stats[(int)Stat.musicOn] == 0) {
			(GameObject.Find("MusicManager").GetComponent(typeof(AudioSource)) as AudioSource).Stop();
		}


		float scrollValue = bugScrollBar.value;
		float scrollSpeed = 0.15f;

		// Height of the list in the scroll parent's local space, from the top limit down to the
		// last coin.
		float contentHeight = (bugsLimitTop.transform.localPosition.y - bugsLimitBottom.transform.parent.InverseTransformPoint(guiBugActiveCoins[guiBugActiveCoins.Count - 1].transform.position).y);
		float scrollStep = 1f / contentHeight;


		//limit clearing speed
		scrollStep = 0.0003f;

		// Only lists taller than 600 units scroll first; the target is the filled share of the
		// maximum row count, e.g. 20 rows of a 40-row maximum gives 0.5, and within 5 rows of the
		// maximum it becomes 1.
		if (contentHeight > 600) {
			float scrollTarget = ((activeCoinRows.Count * 1f) / (Statics.storageLimit / guiBugsInRow));
			if (activeCoinRows.Count > Statics.storageLimit / guiBugsInRow - 5) {
				scrollTarget = 1;
			}
			while (scrollValue < scrollTarget) {
				scrollValue += RealTime.deltaTime * scrollSpeed;
				scrollSpeed += 0.01f;
				bugScrollBar.value = scrollValue;
				yield return null;
			}
		}
		//clear from top
		yield return new WaitForSeconds(0.5f);

		float pitch = 0.8f;
		// Each cleared row raises the sound pitch by this step, so over all rows it climbs from
		// 0.8 to about 1.6; with 8 rows the step is 0.1.
		float pitchStep = 0.8f / activeCoinRows.Count;
		List<CoinRow> upperRows = new List<CoinRow>();
		foreach (CoinRow row in activeCoinRows) {
			// Rows whose first coin is at or above the camera's y are cleared first, starting from
			// the last one in that set.
			if (row.bugCoins[0].transform.position.y >= nGuiCam_.transform.position.y) {
				upperRows.Add(row);
			}
		}
		GUI_BugCoin bugCoinScript = null;
		int upperRowCount = upperRows.Count;
		for (int upperRowNo = upperRowCount - 1; upperRowNo >= 0; upperRowNo--) {
			CoinRow upperRow = upperRows[upperRowNo];
			activeCoinRows.Remove(upperRow);
			SoundManager.PlaySFX(SoundManager.Load("Score Count 4"), 0.63f, pitch);
			pitch += pitchStep;
			foreach (GameObject coinObj in upperRow.bugCoins) {
				bugCoinScript = coinObj.GetComponent(typeof(GUI_BugCoin)) as GUI_BugCoin;
				StartCoroutine(bugCoinScript.Zwinng());
				UberManager.bugsClearedLastTime++;
				// Coins are awarded one by one as they are cleared; gems and items are only
				// counted here and are awarded after all rows are gone.
				if (bugCoinScript.itemTypeIndex == -1) {
					clearCoins += bugCoinValue;
					AwardCoins(bugCoinValue);
				}
				else if (bugCoinScript.itemTypeIndex == -2) {
					clearGems += 1;
				}
				else {
					itemTypeAmt.Add(new Vector2(bugCoinScript.itemTypeIndex, bugCoinScript.itemAmt));
				}
			}
			if (upperRowNo > 0) {
				yield return new WaitForSeconds(0.15f);
			}
		}

		//continue clearing
		if (contentHeight > 600) {
			// Scrolls back up at a fixed rate; whenever the last remaining row reaches the
			// camera's y, it is cleared and removed from the end of the list.
			while (scrollValue > 0) {
				scrollValue -= RealTime.deltaTime * (storageClearingSpeed * scrollStep);
				bugScrollBar.value = scrollValue;
				if (activeCoinRows[activeCoinRows.Count - 1].bugCoins[0].transform.position.y >= nGuiCam_.transform.position.y) {
					SoundManager.PlaySFX(SoundManager.Load("Score Count 4"), 0.63f, pitch);
					pitch += pitchStep;
					foreach (GameObject coinObj in activeCoinRows[activeCoinRows.Count - 1].bugCoins) {
						bugCoinScript = coinObj.GetComponent(typeof(GUI_BugCoin)) as GUI_BugCoin;
						StartCoroutine(bugCoinScript.Zwinng());
						UberManager.bugsClearedLastTime++;
						if (bugCoinScript.itemTypeIndex == -1) {
							clearCoins += bugCoinValue;
							AwardCoins(bugCoinValue);
						}
						else if (bugCoinScript.itemTypeIndex == -2) {
							clearGems += 1;
						}
						else {
							itemTypeAmt.Add(new Vector2(bugCoinScript.itemTypeIndex, bugCoinScript.itemAmt));
						}
					}
					activeCoinRows.RemoveAt(activeCoinRows.Count - 1);
				}
				yield return null;
			}
		}
		//not visible
		List<CoinRow> lowerRows = new List<CoinRow>();
		// Rows still left at or below the camera's y are cleared the same way, with a pause after
		// each one.
		foreach (CoinRow row in activeCoinRows) {
			if (row.bugCoins[0].transform.position.y <= nGuiCam_.transform.position.y) {
				lowerRows.Add(row);
			}
		}
		int lowerRowCount = lowerRows.Count;
		for (int lowerRowNo = lowerRowCount - 1; lowerRowNo >= 0; lowerRowNo--) {
			CoinRow lowerRow = lowerRows[lowerRowNo];
			activeCoinRows.Remove(lowerRow);
			SoundManager.PlaySFX(SoundManager.Load("Score Count 4"), 0.63f, pitch);
			pitch += pitchStep;
			foreach (GameObject coinObj in lowerRow.bugCoins) {
				bugCoinScript = coinObj.GetComponent(typeof(GUI_BugCoin)) as GUI_BugCoin;
				StartCoroutine(bugCoinScript.Zwinng());
				UberManager.bugsClearedLastTime++;
				if (bugCoinScript.itemTypeIndex == -1) {
					clearCoins += bugCoinValue;
					AwardCoins(bugCoinValue);
				}
				else if (bugCoinScript.itemTypeIndex == -2) {
					clearGems += 1;
				}
				else {
					itemTypeAmt.Add(new Vector2(bugCoinScript.itemTypeIndex, bugCoinScript.itemAmt));
				}
			}
			yield return new WaitForSeconds(0.15f);
		}

		Vector3 limitPos = bugsLimitBottom.transform.localPosition;
		// Pulling the bottom limit up to 10 units under the top shrinks the scrollable content
		// before the scrollbars are refreshed.
		limitPos.y = (bugsLimitTop.transform.localPosition.y - 10);
		bugsLimitBottom.transform.localPosition = limitPos;
		//adjust scrollview
		(bugScrollView.GetComponent(typeof(UIScrollView)) as UIScrollView).UpdateScrollbars(true);

		// The custom format groups digits in threes with spaces, e.g. 1234567 shows as "1 234
		// 567"; a total of zero formats as an empty string.
		clearanceCoinsLbl.text = clearCoins.ToString("### ### ###");
		if (clearGems > 0) {
			clearanceGemsLbl.text = clearGems.ToString("### ### ###");
			clearanceGemsLbl.gameObject.SetActive(true);
			clearanceGemIcon.SetActive(true);
		}
		else {
			clearanceGemsLbl.gameObject.SetActive(false);
			clearanceGemIcon.SetActive(false);
		}

		//reset total bug counts
		for (int i = 0; i < UberManager.bugCoinsActives.Count; i++) {
			UberManager.bugCoinsActives[i] = 0;
		}
		//deactivate
		FadeGuiBugCoins();

		// Amounts of the same item type are summed into one gainedItems entry, e.g. (3,2) then
		// (3,5) give (3,7), while each raw entry is still added to owned items on its own.
		foreach (Vector2 gainedItem in itemTypeAmt) {
			bool added = false;
			for (int i = 0; i < UberManager.gainedItems.Count; i++) {
				if (UberManager.gainedItems[i].x == gainedItem.x) {
					Vector2 mergedItem = new Vector2(gainedItem.x, gainedItem.y + UberManager.gainedItems[i].y);
					UberManager.gainedItems[i] = mergedItem;
					added = true;
				}
			}
			if (!added) {
				UberManager.gainedItems.Add(gainedItem);
			}
			UberManager.AddToOwnedItems(gainedItem);
		}
		if (clearGems > 0) {
			TDGAVirtualCurrency.OnReward(clearGems, "Cleared MiniGame");
			AwardGems(clearGems);
		}

		//start disco
		StartBugsDiscoDance();

		justCleared = true;

		Statics.canControl++;
		Statics.GUI_Controllable++;
	}

	public IEnumerator FlutterDiscoBugsSeq()
	{
		// Runs until the bugs menu closes or no visible bugs remain; a null slot is skipped but
		// still waits.
		while (Statics.atBugsMenu && UberManager.visibleGuiBugs.Count > 0) {
			int bugIndex = Random.Range(0, UberManager.visibleGuiBugs.Count);
			int animIndex = NGUITools.RandomRange(0, 4);
			if (UberManager.visibleGuiBugs[bugIndex] != null) {
				if (animIndex == 0) {
					StartCoroutine((UberManager.visibleGuiBugs[bugIndex].GetComponent(typeof(Bug)) as Bug).Blink());
				}
				else if (animIndex == 1) {
					StartCoroutine((UberManager.visibleGuiBugs[bugIndex].GetComponent(typeof(Bug)) as Bug).LookLeft());
				}
				else if (animIndex == 2) {
					StartCoroutine((UberManager.visibleGuiBugs[bugIndex].GetComponent(typeof(Bug)) as Bug).LookRight());
				}
				else if (animIndex == 3) {
					StartCoroutine((UberManager.visibleGuiBugs[bugIndex].GetComponent(typeof(Bug)) as Bug).LookLeftRight());
				}
			}
			// Fewer bugs mean longer pauses: 12 bugs wait 48/72, about 0.67 seconds, and at 60 or
			// more only the frame yield below remains.
			float waitTime = (60f - UberManager.visibleGuiBugs.Count) / (24f + 48f);
			while (waitTime > 0) {
				waitTime -= RealTime.deltaTime;
				yield return null;
			}
			yield return null;
		}
	}

	public IEnumerator PromptForRating()
	{
		print("PROMPTING FOR RATING");
		// Skipped when a prompt is already pending, when one of these containers is current, or
		// when the build turns rating off.
		if (!Statics.promptedRating
			&& currentContainerIndex != (int)Containers.Storage
			&& currentContainerIndex != (int)Containers.InGame
			&& currentContainerIndex != (int)Containers.Monsters
			&& currentContainerIndex != (int)Containers.Loading
			&& currentContainerIndex != (int)Containers.QualityCheck
			&& currentContainerIndex != (int)Containers.rSUR
			&& currentContainerIndex != (int)Containers.Pause
			&& UberManager.buildInfo.rate) {
			// Set before switching so a second call during the transition does not open the dialog
			// again.
			Statics.promptedRating = true;
			yield return StartCoroutine(SwitchContainers((int)Containers.Rate, 1));
		}
	}

	public IEnumerator RateYesSeq()
	{
		// Blocks GUI input for the two-second thank-you and restores it once the switch has
		// started.
		Statics.GUI_Controllable--;
		SoundManager.PlaySFX(SoundManager.Load("Neeko_Yeah"), 0.85f, 1f);
		GUI_Container rateContainer = menuContainers[(int)Containers.Rate].GetComponent(typeof(GUI_Container)) as GUI_Container;
		(rateContainer.myPanels[0].GetComponent(typeof(GUI_RateDialog)) as GUI_RateDialog).SayThanks();
		yield return new WaitForSeconds(2f);
		UniRate.Instance.SendMessage("UniRateUserWantToRate");
		// Cleared after the user agrees, so a later PromptForRating call can open the dialog
		// again.
		Statics.promptedRating = false;
		// Goes back to the second-to-last entry of the menu history, switching in the opposite
		// direction to the prompt.
		StartCoroutine(SwitchContainers(menuIndexSequence[menuIndexSequence.Count - 2], -1));
		Statics.GUI_Controllable++;
	}
}
