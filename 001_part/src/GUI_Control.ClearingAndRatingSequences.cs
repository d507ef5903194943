using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Random = UnityEngine.Random;


public partial class GUI_Control : MonoBehaviour
{
	/// <summary>
	/// Lowers both control counters at the start and raises them only at the very end, so input
	/// stays locked for the whole clearing run.
	/// </summary>
	public IEnumerator ClearBugsSeq(GUI_Container cont)
	{
		Statics.canControl--;
		Statics.GUI_Controllable--;
		//hide tut
		(menuContainers[(int)Containers.Storage].GetComponent(typeof(GUI_Storage)) as GUI_Storage).HideItemUnlockTut();
		(menuContainers[(int)Containers.Storage].GetComponent(typeof(GUI_Storage)) as GUI_Storage).HideItemGetTut();

		UberManager.stats[(int)Stat.totalClearedTimes] += 1;
		UberManager.gainedItems.Clear();

		// Holds (itemTypeIndex, itemAmt) pairs from item coins. They are merged into gainedItems
		// only after every row is cleared.
		List<Vector2> itemTypeAmt = new List<Vector2>();
		UberManager.bugsClearedLastTime = 0;
		int clearCoins = 0;
		int clearGems = 0;

		yield return new WaitForSeconds(0.5f);

		float coinAlpha = bugCoinActiveMtl.color.a;
		// Fades both active materials up at about one alpha unit per second of RealTime, which is
		// unscaled time.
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

		foreach (GameObject go in guiBugActiveCoins) {
			if (go) {
				GUI_BugCoin activeBug = go.GetComponent(typeof(GUI_BugCoin)) as GUI_BugCoin;
				// itemTypeIndex values: 0 or more is an item, -2 is a gem, -1 is a coin.
				if (activeBug.itemTypeIndex >= 0) {
					//item - set alpha to 1
					activeBug.SetSpriteAlpha(1f);
				}
				else if (activeBug.itemTypeIndex == -2) {
					//gem
					(go.GetComponent(typeof(GUI_BugCoin)) as GUI_BugCoin).ChangeMtl(realGemMtl);
				}
				else {
					//coin
					(go.GetComponent(typeof(GUI_BugCoin)) as GUI_BugCoin).ChangeMtl(realCoinMtl);
				}
			}
		}

		SoundManager.PlaySFX(SoundManager.Load("Vinyl record scratch - 5"), 1f, 1f);


		//Stop music
		if (UberManager.stats[(int)Stat.musicOn] == 0) {
			(GameObject.Find("MusicManager").GetComponent(typeof(AudioSource)) as AudioSource).Stop();
		}


		float bugsSmoothValue = bugScrollBar.value;
		float bugSmoothSpeed = 0.15f;

		float scrollViewLimit = (bugsLimitTop.transform.localPosition.y - bugsLimitBottom.transform.parent.InverseTransformPoint(guiBugActiveCoins[guiBugActiveCoins.Count - 1].transform.position).y);
		float bugsSizeCoef = 1f / scrollViewLimit;


		//limit clearing speed
		bugsSizeCoef = 0.0003f;

		// Only lists taller than 600 units scroll down first. The target is the filled share of
		// storage rows. For example, 20 of 40 rows gives 0.5, and being within the last 5 rows
		// scrolls all the way to 1.
		if (scrollViewLimit > 600) {
			float minSuceededLimit = ((activeCoinRows.Count * 1f) / (Statics.storageLimit / guiBugsInRow));
			if (activeCoinRows.Count > Statics.storageLimit / guiBugsInRow - 5) {
				minSuceededLimit = 1;
			}
			while (bugsSmoothValue < minSuceededLimit) {
				bugsSmoothValue += RealTime.deltaTime * bugSmoothSpeed;
				// Grows every frame, so long scrolls speed up.
				bugSmoothSpeed += 0.01f;
				bugScrollBar.value = bugsSmoothValue;
				yield return null;
			}
		}
		//clear from top
		yield return new WaitForSeconds(0.5f);

		float pitch = 0.8f;
		// Pitch climbs by 0.8/rows for each cleared row, so it goes from 0.8 to about 1.6 across
		// the whole list.
		float step = 0.8f / activeCoinRows.Count;
		List<CoinRow> cns = new List<CoinRow>();
		foreach (CoinRow go0 in activeCoinRows) {
			// The rows from the camera centre upward are cleared first, walking the list
			// backwards.
			if (go0.bugCoins[0].transform.position.y >= nGuiCam_.transform.position.y) {
				cns.Add(go0);
			}
		}
		GUI_BugCoin gui_Bug = null;
		int cnt0 = cns.Count;
		for (int i0 = cnt0 - 1; i0 >= 0; i0--) {
			CoinRow rm = cns[i0];
			activeCoinRows.Remove(rm);
			SoundManager.PlaySFX(SoundManager.Load("Score Count 4"), 0.63f, pitch);
			pitch += step;
			foreach (GameObject go1 in rm.bugCoins) {
				gui_Bug = go1.GetComponent(typeof(GUI_BugCoin)) as GUI_BugCoin;
				StartCoroutine(gui_Bug.Zwinng());
				UberManager.bugsClearedLastTime++;
				// Coins are paid per coin right away. Gems and items are only tallied and are paid
				// after all rows are cleared.
				if (gui_Bug.itemTypeIndex == -1) {
					clearCoins += bugCoinValue;
					AwardCoins(bugCoinValue);
				}
				else if (gui_Bug.itemTypeIndex == -2) {
					clearGems += 1;
				}
				else {
					itemTypeAmt.Add(new Vector2(gui_Bug.itemTypeIndex, gui_Bug.itemAmt));
				}
			}
			// No pause after the last row of this batch.
			if (i0 > 0) {
				yield return new WaitForSeconds(0.15f);
			}
		}

		//continue clearing
		if (scrollViewLimit > 600) {
			// Scrolls back toward 0 and clears the last row each time its first coin passes above
			// the camera centre.
			while (bugsSmoothValue > 0) {
				bugsSmoothValue -= RealTime.deltaTime * (storageClearingSpeed * bugsSizeCoef);
				bugScrollBar.value = bugsSmoothValue;
				if (activeCoinRows[activeCoinRows.Count - 1].bugCoins[0].transform.position.y >= nGuiCam_.transform.position.y) {
					SoundManager.PlaySFX(SoundManager.Load("Score Count 4"), 0.63f, pitch);
					pitch += step;
					foreach (GameObject go in activeCoinRows[activeCoinRows.Count - 1].bugCoins) {
						gui_Bug = go.GetComponent(typeof(GUI_BugCoin)) as GUI_BugCoin;
						StartCoroutine(gui_Bug.Zwinng());
						UberManager.bugsClearedLastTime++;
						if (gui_Bug.itemTypeIndex == -1) {
							clearCoins += bugCoinValue;
							AwardCoins(bugCoinValue);
						}
						else if (gui_Bug.itemTypeIndex == -2) {
							clearGems += 1;
						}
						else {
							itemTypeAmt.Add(new Vector2(gui_Bug.itemTypeIndex, gui_Bug.itemAmt));
						}
					}
					activeCoinRows.RemoveAt(activeCoinRows.Count - 1);
				}
				yield return null;
			}
		}
		//not visible
		List<CoinRow> cn = new List<CoinRow>();
		foreach (CoinRow go2 in activeCoinRows) {
			// Whatever rows remain at or below the camera centre are cleared last. Each one waits
			// 0.15 s, including the final row.
			if (go2.bugCoins[0].transform.position.y <= nGuiCam_.transform.position.y) {
				cn.Add(go2);
			}
		}
		int cnt1 = cn.Count;
		for (int i1 = cnt1 - 1; i1 >= 0; i1--) {
			CoinRow rm2 = cn[i1];
			activeCoinRows.Remove(rm2);
			SoundManager.PlaySFX(SoundManager.Load("Score Count 4"), 0.63f, pitch);
			pitch += step;
			foreach (GameObject go3 in rm2.bugCoins) {
				gui_Bug = go3.GetComponent(typeof(GUI_BugCoin)) as GUI_BugCoin;
				StartCoroutine(gui_Bug.Zwinng());
				UberManager.bugsClearedLastTime++;
				if (gui_Bug.itemTypeIndex == -1) {
					clearCoins += bugCoinValue;
					AwardCoins(bugCoinValue);
				}
				else if (gui_Bug.itemTypeIndex == -2) {
					clearGems += 1;
				}
				else {
					itemTypeAmt.Add(new Vector2(gui_Bug.itemTypeIndex, gui_Bug.itemAmt));
				}
			}
			yield return new WaitForSeconds(0.15f);
		}

		Vector3 limitPos = bugsLimitBottom.transform.localPosition;
		// Pulls the bottom limit to 10 units under the top, so the scroll view shrinks to an empty
		// list.
		limitPos.y = (bugsLimitTop.transform.localPosition.y - 10);
		bugsLimitBottom.transform.localPosition = limitPos;
		//adjust scrollview
		(bugScrollView.GetComponent(typeof(UIScrollView)) as UIScrollView).UpdateScrollbars(true);

		// The spaces are literal separators, so 1234567 shows as "1 234 567" in any culture.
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

		// Merges amounts by item type. For example, (3,2) and (3,5) become (3,7). Each pair is
		// still added to owned items on its own.
		foreach (Vector2 re in itemTypeAmt) {
			bool added = false;
			for (int i = 0; i < UberManager.gainedItems.Count; i++) {
				if (UberManager.gainedItems[i].x == re.x) {
					Vector2 spare = new Vector2(re.x, re.y + UberManager.gainedItems[i].y);
					UberManager.gainedItems[i] = spare;
					added = true;
				}
			}
			if (!added) {
				UberManager.gainedItems.Add(re);
			}
			UberManager.AddToOwnedItems(re);
		}
		if (clearGems > 0) {
			// The gem reward is logged to TalkingData before it is awarded.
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
		// Runs until the player leaves the bugs menu or no bugs are visible.
		while (Statics.atBugsMenu && UberManager.visibleGuiBugs.Count > 0) {
			int rdmInd1 = Random.Range(0, UberManager.visibleGuiBugs.Count);
			// NGUITools.RandomRange includes 4, and 4 starts no animation, so about one pick in
			// five stays idle.
			int rdmAnim = NGUITools.RandomRange(0, 4);
			// A null entry skips the animation but still waits.
			if (UberManager.visibleGuiBugs[rdmInd1] != null) {
				if (rdmAnim == 0) {
					StartCoroutine((UberManager.visibleGuiBugs[rdmInd1].GetComponent(typeof(Bug)) as Bug).Blink());
				}
				else if (rdmAnim == 1) {
					StartCoroutine((UberManager.visibleGuiBugs[rdmInd1].GetComponent(typeof(Bug)) as Bug).LookLeft());
				}
				else if (rdmAnim == 2) {
					StartCoroutine((UberManager.visibleGuiBugs[rdmInd1].GetComponent(typeof(Bug)) as Bug).LookRight());
				}
				else if (rdmAnim == 3) {
					StartCoroutine((UberManager.visibleGuiBugs[rdmInd1].GetComponent(typeof(Bug)) as Bug).LookLeftRight());
				}
			}
			// The wait shrinks as bugs increase: (60 - n) / 72 s. With 12 bugs it is about 0.67 s.
			// Above 60 bugs the value goes negative and only one frame passes.
			float waitForIt = (60f - UberManager.visibleGuiBugs.Count) / (24f + 48f);
			while (waitForIt > 0) {
				waitForIt -= RealTime.deltaTime;
				yield return null;
			}
			yield return null;
		}
	}

	public IEnumerator PromptForRating()
	{
		print("PROMPTING FOR RATING");
		// Shows once until promptedRating is reset. It is blocked on the listed screens and when
		// the build turns rating off.
		if (!Statics.promptedRating
			&& currentContainerIndex != (int)Containers.Storage
			&& currentContainerIndex != (int)Containers.InGame
			&& currentContainerIndex != (int)Containers.Monsters
			&& currentContainerIndex != (int)Containers.Loading
			&& currentContainerIndex != (int)Containers.QualityCheck
			&& currentContainerIndex != (int)Containers.rSUR
			&& currentContainerIndex != (int)Containers.Pause
			&& UberManager.buildInfo.rate) {
			Statics.promptedRating = true;
			yield return StartCoroutine(SwitchContainers((int)Containers.Rate, 1));
		}
	}

	public IEnumerator RateYesSeq()
	{
		Statics.GUI_Controllable--;
		SoundManager.PlaySFX(SoundManager.Load("Neeko_Yeah"), 0.85f, 1f);
		GUI_Container rateContainer = menuContainers[(int)Containers.Rate].GetComponent(typeof(GUI_Container)) as GUI_Container;
		(rateContainer.myPanels[0].GetComponent(typeof(GUI_RateDialog)) as GUI_RateDialog).SayThanks();
		yield return new WaitForSeconds(2f);
		// The thanks stay up for 2 s before UniRate takes over. Clearing the flag lets the prompt
		// appear again later.
		UniRate.Instance.SendMessage("UniRateUserWantToRate");
		Statics.promptedRating = false;
		// Returns to the screen before this one, which needs at least two entries in
		// menuIndexSequence.
		StartCoroutine(SwitchContainers(menuIndexSequence[menuIndexSequence.Count - 2], -1));
		Statics.GUI_Controllable++;
	}
}
