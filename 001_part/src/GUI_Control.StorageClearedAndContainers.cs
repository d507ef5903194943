/*
 * Runs the storage-clearing animation and the menu transitions of the GUI controller.
 * StorageCleared is a coroutine. It fades in the active bug coins and scrolls the storage list
 * down, then removes coin rows in three passes: rows below the GUI camera, rows reached while
 * scrolling back up, and rows left above. It tallies coins, gems and items into UberManager, then
 * starts the disco dance. SwitchContainers tweens one menu container out and another in, fades the
 * logo and background, and pushes or pops menuIndexSequence. Both coroutines lower
 * Statics.canControl and Statics.GUI_Controllable on entry and raise them at their end, so input
 * stays blocked while they run.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public partial class GUI_Control : MonoBehaviour
{
	public virtual IEnumerator StorageCleared ()
	{
		// These decrements pair with the increments at the end of the coroutine, so control stays
		// off for the whole clearing animation.
		Statics.canControl--;
		Statics.GUI_Controllable--;
		(menuContainers[(int) Containers.Storage].GetComponent(typeof(GUI_Storage)) as GUI_Storage).HideItemUnlockTut();
		(menuContainers[(int) Containers.Storage].GetComponent(typeof(GUI_Storage)) as GUI_Storage).HideItemGetTut();
		// gainedItems is emptied here so it ends up holding only this clearance's items, which are
		// merged in from gainedItemsTemp near the end.
		UberManager.stats[(int) Stat.totalClearedTimes] = UberManager.stats[(int) Stat.totalClearedTimes] + 1;
		UberManager.gainedItems.Clear();
		List<Vector2> gainedItemsTemp = new List<Vector2>();
		// Reset so that each coin removed by the three passes below can add one to it.
		UberManager.bugsClearedLastTime = 0;
		
		int coinsGainedForClearance = 0;
		int gemsGainedForClearance = 0;
		
		yield return new WaitForSeconds(0.5f);
		
		// The fade starts from the material's current alpha and rises by real frame time, so from
		// 0 it takes about one second. The last step can leave alpha slightly above 1.
		float alphaLerp = bugCoinActiveMtl.color.a;
		while (alphaLerp < 1) {
			alphaLerp += RealTime.deltaTime;
			bugCoinActiveMtl.color = new Color(bugCoinActiveMtl.color.r, bugCoinActiveMtl.color.g, bugCoinActiveMtl.color.b, alphaLerp);
			bugGemActiveMtl.color = new Color(bugGemActiveMtl.color.r, bugGemActiveMtl.color.g, bugGemActiveMtl.color.b, alphaLerp);
			yield return null;
		}
		
		// itemTypeIndex encodes the coin kind: 0 or more is an item, -2 is a gem, anything else
		// (such as -1) is a coin. Items get full sprite alpha, while gems and coins switch to
		// their real materials.
		foreach (GameObject bugCoinForMtl in guiBugActiveCoins) {
			if (bugCoinForMtl) {
				GUI_BugCoin thisCoinScript = bugCoinForMtl.GetComponent(typeof(GUI_BugCoin)) as GUI_BugCoin;
				if (thisCoinScript.itemTypeIndex >= 0) thisCoinScript.SetSpriteAlpha(1);
				else if (thisCoinScript.itemTypeIndex == -2) {
					(bugCoinForMtl.GetComponent(typeof(GUI_BugCoin)) as GUI_BugCoin).ChangeMtl(realGemMtl);
				} else {
					(bugCoinForMtl.GetComponent(typeof(GUI_BugCoin)) as GUI_BugCoin).ChangeMtl(realCoinMtl);
				}
			}
		}
		
		SoundManager.PlaySFX(SoundManager.Load("Vinyl record scratch - 5"), 1, 1);
		if (UberManager.stats[(int) Stat.musicOn] == 0) (GameObject.Find("MusicManager").GetComponent(typeof(AudioSource)) as AudioSource).Stop();
			
		float scrollLerp = bugScrollBar.value;
		float usedStorageClearingSpeed = 0.15f;
		// Height of the coin column: the top limit's local y minus the last active coin's y,
		// converted into the bottom limit's parent space. It reads the last element of
		// guiBugActiveCoins, so that list must not be empty.
		float columnHeight = bugsLimitTop.transform.localPosition.y - bugsLimitBottom.transform.parent.InverseTransformPoint(guiBugActiveCoins[guiBugActiveCoins.Count - 1].transform.position).y;
		float scrollStep = (1 / columnHeight);
		scrollStep = 0.0003f;
		
		// The list is scrolled only for a tall column. Both later scroll phases use the same
		// 600-unit test, so the scroll back up happens only if the scroll down did.
		if (columnHeight > 600)
		{
			// Target is the share of storage rows in use. For example, a storageLimit of 100 with
			// 5 bugs per row gives 20 rows, and 8 active rows target 0.4. Once fewer than 5 rows
			// remain free (say 16 of 20 are active), the target is forced to 1.
			float scrollTarget = ((float)activeCoinRows.Count * 1) / (Statics.storageLimit / guiBugsInRow);
			if (activeCoinRows.Count > (Statics.storageLimit / guiBugsInRow) - 5) scrollTarget = 1;
			
			while (scrollLerp < scrollTarget) {
				// The speed grows by 0.01 every frame, so the scroll accelerates the longer it
				// runs.
				scrollLerp += (RealTime.deltaTime) * usedStorageClearingSpeed;
				usedStorageClearingSpeed += 0.01f;
				bugScrollBar.value = scrollLerp;
				yield return null;
			}
		}
		
		yield return new WaitForSeconds(0.5f);
		
		float audioPitch = 0.8f;
		// Spreads a pitch rise of 0.8 over all rows. With 4 rows the gain is 0.2, and successive
		// row sounds play at 0.8, 1.0, 1.2 and 1.4.
		float audioPitchGain = 0.8f / activeCoinRows.Count;
		
		// Rows whose first coin sits strictly below the camera's y are collected first, so
		// activeCoinRows is not modified while it is being enumerated.
		List<CoinRow> rowsBelow = new List<CoinRow>();
		foreach (CoinRow tempCoinRow in activeCoinRows) {
			if (! (tempCoinRow.bugCoins[0].transform.position.y >= nGuiCam_.transform.position.y)) {
				rowsBelow.Add(tempCoinRow);
			}
		}
		
		GUI_BugCoin bugCoinScpt = null;
		int rowsBelowCount = rowsBelow.Count;
		// Walks the collected rows from the last to the first, removing each from activeCoinRows.
		// No pause follows the final row.
		for (int rowBelowNo = rowsBelowCount - 1; rowBelowNo >= 0 ; rowBelowNo--) {
			CoinRow rowBelow = rowsBelow[rowBelowNo];
			activeCoinRows.Remove(rowBelow);
			SoundManager.PlaySFX(SoundManager.Load("Score Count 4"), 0.63f, audioPitch);
			audioPitch += audioPitchGain;
			foreach (GameObject bugCoinBelow in rowBelow.bugCoins) {
				bugCoinScpt = bugCoinBelow.GetComponent(typeof(GUI_BugCoin)) as GUI_BugCoin;
				StartCoroutine(bugCoinScpt.Zwinng());
				UberManager.bugsClearedLastTime++;
				
				// Coins are awarded one by one right away. Gems are only counted and awarded after
				// all passes. Items are queued as (type, amount) vectors for merging later.
				if (bugCoinScpt.itemTypeIndex == -1) {
					coinsGainedForClearance += bugCoinValue;
					AwardCoins(bugCoinValue);
				}
				else if (bugCoinScpt.itemTypeIndex == -2) {
					gemsGainedForClearance++;
				} else {
					gainedItemsTemp.Add(new Vector2(bugCoinScpt.itemTypeIndex, bugCoinScpt.itemAmt));
				}
			}
			
			if (rowBelowNo > 0) yield return new WaitForSeconds(0.15f);
		}
		
		// Scrolls back toward 0 at storageClearingSpeed * scrollStep per second. On any frame
		// where the last remaining row's first coin has dropped below the camera's y, that whole
		// row is cleared and removed.
		if (columnHeight > 600) {
			while (scrollLerp > 0) {
				scrollLerp -= (RealTime.deltaTime) * (storageClearingSpeed * scrollStep);
				bugScrollBar.value = scrollLerp;
				
				if (! (activeCoinRows[activeCoinRows.Count - 1].bugCoins[0].transform.position.y >= nGuiCam_.transform.position.y)) {
					SoundManager.PlaySFX(SoundManager.Load("Score Count 4"), 0.63f, audioPitch);
					audioPitch += audioPitchGain;
					foreach (GameObject bugCoinMiddle in activeCoinRows[activeCoinRows.Count - 1].bugCoins) {
						bugCoinScpt = bugCoinMiddle.GetComponent(typeof(GUI_BugCoin)) as GUI_BugCoin;
						StartCoroutine(bugCoinScpt.Zwinng());
						UberManager.bugsClearedLastTime++;
						
						if (bugCoinScpt.itemTypeIndex == -1) {
							coinsGainedForClearance += bugCoinValue;
							AwardCoins(bugCoinValue);
						}
						else if (bugCoinScpt.itemTypeIndex == -2) {
							gemsGainedForClearance++;
						} else {
							gainedItemsTemp.Add(new Vector2(bugCoinScpt.itemTypeIndex, bugCoinScpt.itemAmt));
						}
					}
					activeCoinRows.RemoveAt(activeCoinRows.Count - 1);
				}
				yield return null;
			}
		}
		
		// The rows still left whose first coin is strictly above the camera's y. A row exactly at
		// the camera's height falls in neither this list nor rowsBelow, so it is not cleared.
		List<CoinRow> rowsAbove = new List<CoinRow>();
		foreach (CoinRow tempCoinRow in activeCoinRows) {
			if (! (tempCoinRow.bugCoins[0].transform.position.y <= nGuiCam_.transform.position.y)) {
				rowsAbove.Add(tempCoinRow);
			}
		}
		
		int rowsAboveCount = rowsAbove.Count;
		// Unlike the first pass, this one waits 0.15 s after every row, including the last.
		for (int rowAboveNo = rowsAboveCount - 1; rowAboveNo >= 0 ; rowAboveNo--) {
			CoinRow rowAbove = rowsAbove[rowAboveNo];
			activeCoinRows.Remove(rowAbove);
			SoundManager.PlaySFX(SoundManager.Load("Score Count 4"), 0.63f, audioPitch);
			audioPitch += audioPitchGain;
			foreach (GameObject bugCoinAbove in rowAbove.bugCoins) {
				bugCoinScpt = bugCoinAbove.GetComponent(typeof(GUI_BugCoin)) as GUI_BugCoin;
				StartCoroutine(bugCoinScpt.Zwinng());
				UberManager.bugsClearedLastTime++;
				
				if (bugCoinScpt.itemTypeIndex == -1) {
					coinsGainedForClearance += bugCoinValue;
					AwardCoins(bugCoinValue);
				}
				else if (bugCoinScpt.itemTypeIndex == -2) {
					gemsGainedForClearance++;
				} else {
					gainedItemsTemp.Add(new Vector2(bugCoinScpt.itemTypeIndex, bugCoinScpt.itemAmt));
				}
			}
			
			yield return new WaitForSeconds(0.15f);
		}
		
		// Collapses the scrollable column by placing the bottom limit 10 units under the top
		// limit, then refreshes the scrollbars to match.
		bugsLimitBottom.transform.localPosition = new Vector3(bugsLimitBottom.transform.localPosition.x, bugsLimitTop.transform.localPosition.y - 10, bugsLimitBottom.transform.localPosition.z);
		(bugScrollView.GetComponent(typeof(UIScrollView)) as UIScrollView).UpdateScrollbars(true);
		
		// The custom format groups digits in threes with spaces and prints at least "0", so
		// 1234567 shows as "1 234 567".
		clearanceCoinsLbl.text = coinsGainedForClearance.ToString("### ### ##0");
		// The gem format has no zero placeholder, which is why the gem label and icon are hidden
		// entirely when no gems were gained.
		if (gemsGainedForClearance > 0) {
			clearanceGemsLbl.text = gemsGainedForClearance.ToString("### ### ###");
			clearanceGemsLbl.gameObject.SetActive(true);
			clearanceGemIcon.SetActive(true);
		} else {
			clearanceGemsLbl.gameObject.SetActive(false);
			clearanceGemIcon.SetActive(false);
		}
		
		// Zeroes every entry in place, so bugCoinsActives keeps its length.
		for (int bugCoinsActivesIdx = 0; bugCoinsActivesIdx < UberManager.bugCoinsActives.Count; bugCoinsActivesIdx++) { 
			UberManager.bugCoinsActives[bugCoinsActivesIdx] = 0;
		}
		
		FadeGuiBugCoins();
		
		// Each queued (type, amount) is added to an existing gainedItems entry of the same type,
		// or appended if none exists. For example, (3,2) and then (3,1) yield a single entry
		// (3,3). Every queued entry is also passed on its own to AddToOwnedItems.
		foreach (Vector2 gainedItemTemp in gainedItemsTemp) {
			bool exists = false;
			for (int existingItemIdx = 0; existingItemIdx < UberManager.gainedItems.Count; existingItemIdx++) {
				if (UberManager.gainedItems[existingItemIdx].x == gainedItemTemp.x) {
					Vector2 newItemDef = new Vector2(gainedItemTemp.x, gainedItemTemp.y + UberManager.gainedItems[existingItemIdx].y);
					UberManager.gainedItems[existingItemIdx] = newItemDef;
					exists = true;
				}
			}
			
			if (!exists) UberManager.gainedItems.Add(gainedItemTemp);
			UberManager.AddToOwnedItems(gainedItemTemp);
		}
		
		// Gems are reported to TDGAVirtualCurrency.OnReward as a double and then awarded in one
		// call. Coins, by contrast, were awarded per coin during the passes.
		if (gemsGainedForClearance > 0) 
		{
			double gainedDouble = gemsGainedForClearance;
			TDGAVirtualCurrency.OnReward(gainedDouble, "Cleared MiniGame");
			AwardGems(gemsGainedForClearance);
		}
		
		// justCleared is set only after the disco dance has started, at the very end of the
		// sequence.
		StartBugsDiscoDance();
		justCleared = true;
	
		Statics.canControl++;
		Statics.GUI_Controllable++;
	}
	
	/// <summary>
	/// Sets playingBugsDiscoDance and hides the scrollbar. The MusicManager clip is swapped to
	/// discoMusic at full volume only when the musicOn stat is 0. The clear label tween and the
	/// disco objects are shown in every case.
	/// </summary>
	public virtual void StartBugsDiscoDance ()
	{
		GameObject musicManager = GameObject.Find("MusicManager");
		AudioSource bugsMusic = musicManager.GetComponent(typeof(AudioSource)) as AudioSource;
		Statics.playingBugsDiscoDance = true;
		bugScrollBar.gameObject.SetActive(false);
		
		if (UberManager.stats[(int) Stat.musicOn] == 0) {
			bugsMusic.clip = (musicManager.GetComponent(typeof(MusicPlayer)) as MusicPlayer).discoMusic;
			bugsMusic.volume = 1;
			bugsMusic.Play();
		}
		
		clearLabel.SetActive(true);
		(clearLabel.GetComponent(typeof(UIPlayTween)) as UIPlayTween).Play(true);
		
		discoStuff.SetActive(true);
	}
	
	/// <summary>
	/// Undoes StartBugsDiscoDance. When the musicOn stat is 0, it restores defaultMusic at
	/// UberManager.maxMusicVolume, and the flag is cleared last.
	/// </summary>
	public virtual void StopBugsDiscoDance ()
	{
		GameObject musicManager = GameObject.Find("MusicManager");
		AudioSource bugsMusic = musicManager.GetComponent(typeof(AudioSource)) as AudioSource;
			
		if (UberManager.stats[(int) Stat.musicOn] == 0) {
			bugsMusic.Stop();
			bugsMusic.clip = (musicManager.GetComponent(typeof(MusicPlayer)) as MusicPlayer).defaultMusic;
			bugsMusic.volume = UberManager.maxMusicVolume;
			bugsMusic.Play();
		}
		
		clearLabel.SetActive(false);
		
		discoStuff.SetActive(false);
		
		Statics.playingBugsDiscoDance = false;
	}
	
	/// <summary>
	/// Pauses only while neekoDiscoDancing is set, the musicOn stat is 0 and the source is playing.
	/// neekoDiscoPaused records that this method paused the source.
	/// </summary>
	public virtual void PauseNeekoDiscoDance ()
	{
		if (Statics.neekoDiscoDancing) {
			GameObject musicManager = GameObject.Find("MusicManager");
			AudioSource neekoDiscoAudio = musicManager.GetComponent(typeof(AudioSource)) as AudioSource;
				
			if (UberManager.stats[(int) Stat.musicOn] == 0 && neekoDiscoAudio.isPlaying) {
				neekoDiscoAudio.Pause ();
				Statics.neekoDiscoPaused = true;
			}
		}
	}
	
	/// <summary>
	/// Resumes only if PauseNeekoDiscoDance set neekoDiscoPaused, so a source that was stopped some
	/// other way is not restarted.
	/// </summary>
	public virtual void UnpauseNeekoDiscoDance ()
	{
		if (Statics.neekoDiscoDancing) {
			GameObject musicManager = GameObject.Find("MusicManager");
			AudioSource neekoDiscoAudio = musicManager.GetComponent(typeof(AudioSource)) as AudioSource;
				
			if (UberManager.stats[(int) Stat.musicOn] == 0 && Statics.neekoDiscoPaused) {
				neekoDiscoAudio.Play ();
				Statics.neekoDiscoPaused = false;
			}
		}
	}
	
	/// <summary>
	/// The confetti object is found by its hierarchy path under the in-game container each time the
	/// method is called.
	/// </summary>
	public virtual void StartInGameConfetti ()
	{
		GameObject confetti = menuContainers[(int) Containers.InGame].transform.Find("Panel_InGame/Confetti - Stars PS").gameObject;
		confetti.SetActive(true);
	}
	
	public virtual void StopInGameConfetti ()
	{
		GameObject confetti = menuContainers[(int) Containers.InGame].transform.Find("Panel_InGame/Confetti - Stars PS").gameObject;
		(confetti.GetComponent(typeof(ParticleSystem)) as ParticleSystem).Clear();
		confetti.SetActive(false);
	}
	
	/// <summary>
	/// Restores looping defaultMusic at the maximum volume when the musicOn stat is 0. The
	/// neekoDiscoDancing flag is cleared either way.
	/// </summary>
	public virtual void StopNeekoDiscoDancingConsequences ()
	{
		if (Statics.neekoDiscoDancing) {
			GameObject musicManager = GameObject.Find("MusicManager");
			AudioSource neekoDiscoAudio = musicManager.GetComponent(typeof(AudioSource)) as AudioSource;
			
			if (UberManager.stats[(int) Stat.musicOn] == 0) {
				neekoDiscoAudio.Stop ();
				neekoDiscoAudio.clip = (musicManager.GetComponent(typeof(MusicPlayer)) as MusicPlayer).defaultMusic;
				neekoDiscoAudio.volume = UberManager.maxMusicVolume;
				neekoDiscoAudio.loop = true;
				neekoDiscoAudio.Play ();
			}
			
			Statics.neekoDiscoDancing = false;
		}
	}
	
	public virtual IEnumerator GuiBugsBehaviour ()
	{
		// Runs while the bugs menu is open and at least one visible bug exists; it ends as soon as
		// either condition fails.
		while (Statics.atBugsMenu && UberManager.visibleGuiBugs.Count > 0) {
			int randomBugIndex = UnityEngine.Random.Range(0, UberManager.visibleGuiBugs.Count);
			// Values 0 to 3 each pick one animation coroutine. Any other value leaves the bug idle
			// for this round.
			int randomAction = NGUITools.RandomRange(0, 4);
			
			// Null entries in visibleGuiBugs are skipped, but the wait below still applies.
			if (UberManager.visibleGuiBugs[randomBugIndex] != null) {
				if (randomAction == 0) {
					StartCoroutine((UberManager.visibleGuiBugs[randomBugIndex].GetComponent(typeof(Bug)) as Bug).Blink());
				} else if (randomAction == 1) {
					StartCoroutine((UberManager.visibleGuiBugs[randomBugIndex].GetComponent(typeof(Bug)) as Bug).LookLeft());
				} else if (randomAction == 2) {
					StartCoroutine((UberManager.visibleGuiBugs[randomBugIndex].GetComponent(typeof(Bug)) as Bug).LookRight());
				} else if (randomAction == 3) {
					StartCoroutine((UberManager.visibleGuiBugs[randomBugIndex].GetComponent(typeof(Bug)) as Bug).LookLeftRight());
				}
			}
			
			// The wait shrinks as more bugs are visible: 10 bugs wait 50/72 ≈ 0.69 s and 40 bugs
			// wait 20/72 ≈ 0.28 s. One extra frame follows each wait.
			float timer = (60f - UberManager.visibleGuiBugs.Count) / 72;
			while (timer > 0) {
				timer -= RealTime.deltaTime;
				yield return null;
			}
			yield return null;
		}
	}
	
	public virtual void ShowXrayBugs (List<GameObject> usedHidingPlaces)
	{
		// Forwards the hiding places to the GUI_Xray component found under the in-game panel.
		GameObject xrayGraphics = menuContainers[(int) Containers.InGame].transform.Find("Panel_InGame/XrayGraphics").gameObject;
		(xrayGraphics.GetComponent(typeof(GUI_Xray)) as GUI_Xray).ShowXrayBugs(usedHidingPlaces);
	}
	
	public virtual void HideXrayBugs ()
	{
		GameObject xrayGraphics = menuContainers[(int) Containers.InGame].transform.Find("Panel_InGame/XrayGraphics").gameObject;
		(xrayGraphics.GetComponent(typeof(GUI_Xray)) as GUI_Xray).HideXrayBugs();
	}
	
	public virtual IEnumerator SwitchContainers (int nextContainerIndex, int direction)
	{
		// switchingToContainerIndex holds the target for the length of the transition and is reset
		// to -1 at the end.
		switchingToContainerIndex = nextContainerIndex;
		Statics.GUI_Controllable--;
		Statics.canControl--;
		GameObject currentContainer = menuContainers[currentContainerIndex];
		GameObject nextContainer = menuContainers[nextContainerIndex];
		nextContainer.SetActive(true);
		nextContainer.transform.localPosition = Vector3.zero;
		
		// The coroutine waits for the current container's TweenPosition duration plus 0.1 s before
		// disabling anything.
		float timer = (currentContainer.GetComponent(typeof(TweenPosition)) as TweenPosition).duration + 0.1f;
		
		bool displayBackground = (nextContainer.GetComponent(typeof(GUI_Container)) as GUI_Container).displayBackground;
		bool displayLogo = (nextContainer.GetComponent(typeof(GUI_Container)) as GUI_Container).displayLogo;
		
		List<UIPlayTween> currentContTweeners = (currentContainer.GetComponent(typeof(GUI_Container)) as GUI_Container).additionalContainers;
		List<UIPlayTween> nextContTweeners = (nextContainer.GetComponent(typeof(GUI_Container)) as GUI_Container).additionalContainers;
		
		List<UIPlayTween> currentTweeners = new List<UIPlayTween>();
		List<UIPlayTween> nextTweeners = new List<UIPlayTween>();
		
		// When a container switches to itself, its own tween is not replayed. Only differing
		// additional containers animate.
		if (currentContainer != nextContainer) {
			currentTweeners.Add((currentContainer.GetComponent(typeof(UIPlayTween))) as UIPlayTween);
			nextTweeners.Add((nextContainer.GetComponent(typeof(UIPlayTween))) as UIPlayTween);
		}
		
		// Additional containers present on both sides are left out of both lists so they stay on
		// screen. For example, current [A,B] and next [B,C] give A to current and C to next.
		int maxCount = Mathf.Max(currentContTweeners.Count, nextContTweeners.Count);
		int tweenerIdx = 0;
		for (tweenerIdx = 0; tweenerIdx < maxCount; tweenerIdx++) {
			if (currentContTweeners.Count > tweenerIdx && !nextContTweeners.Contains(currentContTweeners[tweenerIdx])) {
				currentTweeners.Add(currentContTweeners[tweenerIdx]);
			}
			
			if (nextContTweeners.Count > tweenerIdx && !currentContTweeners.Contains(nextContTweeners[tweenerIdx])) {
				nextTweeners.Add(nextContTweeners[tweenerIdx]);
			}
		}
		
		maxCount = Mathf.Max(currentTweeners.Count, nextTweeners.Count);
		bool removePrevious = (nextContainer.GetComponent(typeof(GUI_Container)) as GUI_Container).removePreviousContainer;
		
		// The logo and background handling below sits inside this loop. It runs once per tweener
		// index and not at all when both lists are empty.
		for (tweenerIdx = 0; tweenerIdx < maxCount; tweenerIdx++) {
			// Going forward, outgoing tweens (group 0) play only when the incoming container has
			// removePreviousContainer set. Incoming tweens always play group 5 with children
			// included.
			if (direction == 1) {//next
				if (currentTweeners.Count > tweenerIdx) {
					if (removePrevious) {
						currentTweeners[tweenerIdx].tweenGroup = 0;
						currentTweeners[tweenerIdx].includeChildren = false;
						currentTweeners[tweenerIdx].disableWhenFinished = AnimationOrTween.DisableCondition.DoNotDisable;
						currentTweeners[tweenerIdx].Play(true);
					}
				}
				
				if (nextTweeners.Count > tweenerIdx) {
					nextTweeners[tweenerIdx].gameObject.SetActive(true);
					nextTweeners[tweenerIdx].gameObject.transform.localPosition = Vector3.zero;
					nextTweeners[tweenerIdx].enabled = true;
					nextTweeners[tweenerIdx].tweenGroup = 5;
					nextTweeners[tweenerIdx].includeChildren = true;
					nextTweeners[tweenerIdx].disableWhenFinished = AnimationOrTween.DisableCondition.DoNotDisable;
					nextTweeners[tweenerIdx].Play(true);
				}
			} else {//previous
				// Going back, the incoming container is tweened in (group 1) only if the container
				// being left had removePreviousContainer set, since only then was the incoming one
				// removed earlier.
				bool bringInNext = (currentContainer.GetComponent(typeof(GUI_Container)) as GUI_Container).removePreviousContainer;
				
				if (currentTweeners.Count > tweenerIdx) {
					currentTweeners[tweenerIdx].tweenGroup = 6;
					currentTweeners[tweenerIdx].includeChildren = true;
					currentTweeners[tweenerIdx].disableWhenFinished = AnimationOrTween.DisableCondition.DoNotDisable;
					currentTweeners[tweenerIdx].Play(true);
				}
				
				if (nextTweeners.Count > tweenerIdx) {
					if (bringInNext) {
						nextTweeners[tweenerIdx].gameObject.SetActive(true);
						nextTweeners[tweenerIdx].gameObject.transform.localPosition = Vector3.zero;
						nextTweeners[tweenerIdx].enabled = true;
						nextTweeners[tweenerIdx].tweenGroup = 1;
						nextTweeners[tweenerIdx].includeChildren = false;
						nextTweeners[tweenerIdx].disableWhenFinished = AnimationOrTween.DisableCondition.DoNotDisable;
						nextTweeners[tweenerIdx].Play(true);
					}
				}
			}
			
			//hack for getting a logo for pearls, yet no logo for bugs menu
			GameObject bkgndLogo = (menuContainers[(int) Containers.Background].GetComponent(typeof(GUI_Background)) as GUI_Background).logo;
			TweenAlpha logoTween = bkgndLogo.GetComponent(typeof(UITweener)) as TweenAlpha;
			UIWidget logoWidget = bkgndLogo.GetComponent(typeof(UIWidget)) as UIWidget;
			
			// The logo tween always fades from its current alpha, so a half-faded logo continues
			// smoothly. An inactive logo is activated before fading in.
			if (displayLogo) {
				if (bkgndLogo.activeInHierarchy) {
					if (logoWidget.color.a != 1) {
						logoTween.from = logoWidget.color.a;
						logoTween.to = 1;
						logoTween.ResetToBeginning();
						logoTween.PlayForward();
					}
				} else {
					bkgndLogo.SetActive(true);
					if (logoWidget.color.a != 1) {
						logoTween.from = logoWidget.color.a;
						logoTween.to = 1;
						logoTween.ResetToBeginning();
						logoTween.PlayForward();
					}
				}
			} else {
				if (bkgndLogo.activeInHierarchy) {
					if (logoWidget.color.a != 0) {
						logoTween.from = logoWidget.color.a;
						logoTween.to = 0;
						logoTween.ResetToBeginning();
						logoTween.PlayForward();
					}
				} else {
					bkgndLogo.SetActive(false);
				}
			}
			
			// The background is played forward only when needed and inactive, and backward only
			// when unwanted and active. Its final deactivation waits until after the timer.
			if (displayBackground && !backgroundContainer.activeSelf) {
				(backgroundContainer.GetComponent(typeof(UIPlayTween)) as UIPlayTween).tweenGroup = 0;
				(backgroundContainer.GetComponent(typeof(UIPlayTween)) as UIPlayTween).includeChildren = false;
				(backgroundContainer.GetComponent(typeof(UIPlayTween)) as UIPlayTween).disableWhenFinished = AnimationOrTween.DisableCondition.DoNotDisable;
				(backgroundContainer.GetComponent(typeof(UIPlayTween)) as UIPlayTween).Play(true);
			} else if (!displayBackground && backgroundContainer.activeSelf) {
				(backgroundContainer.GetComponent(typeof(UIPlayTween)) as UIPlayTween).tweenGroup = 0;
				(backgroundContainer.GetComponent(typeof(UIPlayTween)) as UIPlayTween).includeChildren = false;
				(backgroundContainer.GetComponent(typeof(UIPlayTween)) as UIPlayTween).disableWhenFinished = AnimationOrTween.DisableCondition.DoNotDisable;
				(backgroundContainer.GetComponent(typeof(UIPlayTween)) as UIPlayTween).Play(false);
			}
		}
		
		while (timer > 0) {
			timer -= RealTime.deltaTime;
			yield return null;
		}
		
		// Outgoing containers are deactivated only when the incoming container has
		// removePreviousContainer set, in either direction.
		foreach (UIPlayTween currentContainerDsbl in currentTweeners) {
			if (currentContainerDsbl) {
				if (removePrevious && currentContainerDsbl.gameObject) currentContainerDsbl.gameObject.SetActive(false);
			}
		}
		
		if (!displayBackground) backgroundContainer.SetActive(false);
	
		currentContainerIndex = nextContainerIndex;
		switchingToContainerIndex = -1;
		
		// menuIndexSequence acts as a stack: going forward pushes the new index, and going back
		// pops the last one.
		if (direction == 1) {
			menuIndexSequence.Add(currentContainerIndex);
		} else {
			menuIndexSequence.RemoveAt(menuIndexSequence.Count - 1);
		}
		
		Statics.GUI_Controllable++;
		Statics.canControl++;
	}
	
	public virtual void UpdateStorageLabels ()
	{
		// The finished and main-menu labels show the caughtSpecies count, while the in-game label
		// shows caughtInPlaythroughNo. Each label then refreshes its limit animations.
		storageLblAtFinished.text = UberManager.caughtSpecies.Count.ToString();
		storageLblAtMainMenu.text = UberManager.caughtSpecies.Count.ToString();
		storageLblAtInGame.text = UberManager.caughtInPlaythroughNo.ToString();
		
		(storageLblAtFinished.gameObject.GetComponent(typeof(GUI_StorageLabel)) as GUI_StorageLabel).UpdateLimitAnimations();
		(storageLblAtMainMenu.gameObject.GetComponent(typeof(GUI_StorageLabel)) as GUI_StorageLabel).UpdateLimitAnimations();
		(storageLblAtInGame.gameObject.GetComponent(typeof(GUI_StorageLabel)) as GUI_StorageLabel).UpdateLimitAnimations();
	}
	
	public virtual void ShakeStorage ()
	{
		// Shakes whichever storage icon is visible, preferring storageIcon, and only that one also
		// plays the particles. If neither is visible, nothing happens.
		UITweener storageRattle = null;
		if (storageIcon.activeInHierarchy) {
			storageRattle = storageIcon.GetComponent(typeof(TweenColor)) as TweenColor;
			storageRattle.tweenGroup = 3;
			
			(storageIcon.GetComponent(typeof(UIPlayTween)) as UIPlayTween).Play(true);
			storageParticles.Play();
		} else if (storageAtFinished.gameObject.activeInHierarchy) {
			storageRattle = storageAtFinished.GetComponent(typeof(TweenColor)) as TweenColor;
			storageRattle.tweenGroup = 3;
			
			(storageAtFinished.GetComponent(typeof(UIPlayTween)) as UIPlayTween).Play(true);
		}
	}
}
