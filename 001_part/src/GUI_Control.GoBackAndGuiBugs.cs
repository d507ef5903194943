/*
 * Handles three GUI flows: flying an awarded bug into storage, going back from whichever menu
 * container is showing, and laying out the caught bugs in the storage grid. Each coroutine lowers
 * the shared Statics.canControl counter while it runs and raises it again afterwards; GoBack and
 * PlaceGuiBugs do the same with Statics.GUI_Controllable. Navigation reads menuIndexSequence,
 * whose last entries are the current and previous containers, and hands the actual transition to
 * SwitchContainers. Storage contents go through UberManager's caughtSpecies, caughtColumns and
 * awardedSpecies lists.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;


public partial class GUI_Control : MonoBehaviour {
	
	public IEnumerator FlyAwardedBugToStorage(GameObject awardedBug, int awardedIndex) {
		Vector3 startPos = default(Vector3);
		Vector3 startScale = default(Vector3);
		Vector3 targetPos = default(Vector3);
		Vector3 targetScale = default(Vector3);
		float progress = 0;
		float pitch = 0;
		
		// Input stays blocked for the whole flight; the counter is raised again at the end
		// whichever branch runs.
		Statics.canControl--;
		if (!Statics.stopAwardBugsAnim) {
			startPos = awardedBug.transform.position;
			startScale = awardedBug.transform.localScale;
			targetPos = new Vector3(storageAtFinished.position.x, storageAtFinished.position.y, awardedBug.transform.position.z);
			targetScale = Vector3.one * 72f;
			progress = 0;
			// Progress grows by 2.3 per real-time second, so the flight takes about 0.43 s. It is
			// cut short when either stop flag is set.
			while (progress <= 1 && !Statics.stopWhiles && !Statics.stopAwardBugsAnim) {
				progress += RealTime.deltaTime * 2.3f;
				awardedBug.transform.position = Vector3.Slerp(startPos, targetPos, progress);
				awardedBug.transform.localScale = Vector3.Slerp(startScale, targetScale, progress);
				yield return null;
			}
		}
		if (!Statics.stopWhiles && !Statics.stopAwardBugsAnim) {
			pitch = 1;
			// The bug is only stored while storage is below its limit; otherwise it is scaled down
			// and rejected with a different sound.
			if (UberManager.caughtSpecies.Count < Statics.storageLimit) {
				// The awarded slot is nulled as the species is added, so the same award cannot be
				// added to storage twice.
				if (UberManager.awardedSpecies[awardedIndex] != null) {
					UberManager.awardedSpecies[awardedIndex] = null;
					UberManager.caughtSpecies.Add(( (Bug)awardedBug.GetComponent(typeof(Bug)) ).mySpeciesDef);
					UberManager.AddToSmallestColumn(( (Bug)awardedBug.GetComponent(typeof(Bug)) ).mySpeciesDef);
					UpdateStorageLabels();
				}
				// The bug object is destroyed even when its slot was already empty, so a repeated
				// call still removes it from the screen.
				UnityEngine.Object.Destroy(awardedBug);
				ShakeStorage();
				pitch = UnityEngine.Random.Range(0.85f, 1.15f);
				SoundManager.PlaySFX(SoundManager.Load("popup_close_15_storage"), 1, pitch);
			} else {
				awardedBug.transform.localScale = startScale * 0.8f;
				StartCoroutine_Auto(RejectAwardedBug(awardedBug));
				SoundManager.PlaySFX(SoundManager.Load("poing_03"), 1, pitch);
			}
		}
		// When the animation is stopped part way, the bug is neither stored nor rejected, so it is
		// destroyed here instead.
		if (awardedBug && Statics.stopAwardBugsAnim) {
			UnityEngine.Object.Destroy(awardedBug);
		}
		Statics.canControl++;
	}
	
	
	/// <summary>
	/// Decides what "back" means from the container currently shown. The entry at Count - 2 of
	/// menuIndexSequence is the previous container, so the sequence must hold at least two entries
	/// for most branches.
	/// </summary>
	public IEnumerator GoBack() {
		if (currentContainerIndex == Containers.Storage.GetHashCode()) {
			if (menuIndexSequence[menuIndexSequence.Count - 2] != Containers.InGame.GetHashCode()) {
				ForceFinishKamcord();
			}
			// Leaving storage tears down the grid. Pending tutorials and hints are hidden first,
			// and input is blocked while the GUI bugs fade out.
			UberManager.visibleGuiBugs.Clear();
			HideNoCombo();
			HideItemTutMessage();
			( (GUI_Storage)menuContainers[Containers.Storage.GetHashCode()].GetComponent(typeof(GUI_Storage)) )
				.HideItemUnlockTut();
			( (GUI_Storage)menuContainers[Containers.Storage.GetHashCode()].GetComponent(typeof(GUI_Storage)) )
				.HideItemGetTut();
			Statics.canControl--;
			Statics.GUI_Controllable--;
			FadeGuiBugs();
			FadeGuiBugCoins();
			if (Statics.playingBugsDiscoDance) {
				StopBugsDiscoDance();
			}
			if (menuIndexSequence[menuIndexSequence.Count - 2] != Containers.InGame.GetHashCode()) {
				Screen.sleepTimeout = SleepTimeout.SystemSetting;
			}
			// When storage was opened from the Finished screen, its score and buttons are hidden
			// and the flow ends in Home instead of the normal storage exit below.
			if (menuIndexSequence[menuIndexSequence.Count - 2] == Containers.Finished.GetHashCode()) {
				finishedScoreParent.SetActive(false);
				for (int i = 0; i < finishButtons.Length; i++) {
					finishButtons[i].SetActive(false);
				}
				yield return StartCoroutine_Auto(SwitchContainers(menuIndexSequence[menuIndexSequence.Count - 2], - 1));
				bugScrollBar.gameObject.SetActive(true);
				( (GUI_Background)menuContainers[Containers.Background.GetHashCode()].GetComponent(typeof(GUI_Background)) )
					.ToMainBackground();
				DeleteGuiBugs();
				UberManager.RemoveCollected();
				Statics.atBugsMenu = false;
				UpdateStorageLabels();
				Statics.GUI_Controllable++;
				StartCoroutine_Auto(Home());
				yield break;
			}
			yield return StartCoroutine_Auto(SwitchContainers(menuIndexSequence[menuIndexSequence.Count - 2], - 1));
			( (GUI_Background)menuContainers[Containers.Background.GetHashCode()].GetComponent(typeof(GUI_Background)) )
				.ToMainBackground();
			bugScrollBar.gameObject.SetActive(true);
			DeleteGuiBugs();
			UberManager.RemoveCollected();
			Statics.atBugsMenu = false;
			UberManager.SaveStats();
			UpdateStorageLabels();
			Statics.canControl++;
			Statics.GUI_Controllable++;
			// After the switch, the last entry is the container just entered. The rating prompt
			// only appears on reaching the main menu after a clear, with the rounded clear count
			// above 1, not yet rated for this version, and with the build allowing rating and not
			// age-protected.
			if (menuIndexSequence[menuIndexSequence.Count - 1] == Containers.MainMenu.GetHashCode()
				&& justCleared
				&& Mathf.Round(UberManager.stats[Stat.totalClearedTimes.GetHashCode()]) > 1
				&& !UniRate.Instance.ratedThisVersion
				&& UberManager.buildInfo.rate
				&& !UberManager.buildInfo.ageProtection) {
				UniRate.Instance.PromptIfNetworkAvailable();
			}
			justCleared = false;
		}
		else if (currentContainerIndex == Containers.InGame.GetHashCode()) {
			// In game, back first closes an open customization or accessory menu; only when
			// neither is open does it pause.
			if (Statics.inCustomizationMenu) {
				ToggleCustomizationMenu();
			}
			else if (Statics.inAcsrMenu) {
				ToggleAcsrMenu();
			}
			else {
				StartCoroutine_Auto(Pause());
			}
		}
		else if (currentContainerIndex == Containers.MainMenu.GetHashCode()) {
			// On the main menu, back asks for confirmation to quit rather than leaving at once.
			SetRusr(GUI_LabelReader.labels[LabelText.QuitGame.GetHashCode()], "QuitApp", 
				"Back");
		}
		else if (currentContainerIndex == Containers.Pause.GetHashCode()) {
			// Unpausing restores the sleep timeout and normal time scale before waiting for the
			// switch, then resumes sound and input.
			Screen.sleepTimeout = SleepTimeout.NeverSleep;
			Time.timeScale = 1;
			yield return StartCoroutine_Auto(SwitchContainers(menuIndexSequence[menuIndexSequence.Count - 2], - 1));
			SoundManager.UnPause();
			Statics.canControl++;
			ResumeKamcord();
			UnpauseNeekoDiscoDance();
		}
		else if (currentContainerIndex == Containers.PhotoshootResult.GetHashCode()) {
			Screen.sleepTimeout = SleepTimeout.NeverSleep;
			Time.timeScale = 1;
			// The photoshoot result screen resumes like Pause does, then also tells the
			// Photoshooter object to exit.
			yield return StartCoroutine_Auto(SwitchContainers(menuIndexSequence[menuIndexSequence.Count - 2], - 1));
			SoundManager.UnPause();
			Statics.canControl++;
			ResumeKamcord();
			UnpauseNeekoDiscoDance();
			( (Photoshooter)GameObject.Find("Photoshooter").GetComponent(typeof(Photoshooter)) )
				.ExitPhotoshooter();
		}
		else if (currentContainerIndex == Containers.Finished.GetHashCode()) {
			justCleared = false;
			StartCoroutine_Auto(Home());
		}
		else if (currentContainerIndex != Containers.Loading.GetHashCode()
			&& currentContainerIndex != Containers.QualityCheck.GetHashCode()) {
			if (currentContainerIndex == Containers.Rate.GetHashCode()) {
				CancelRate();
			}
			else if (currentContainerIndex == Containers.ItemStore.GetHashCode()) {
				HideItemMessage(0);
				UberManager.SaveStats();
				// The store branches start the switch without waiting for it, so the calls after
				// it run in the same frame.
				StartCoroutine_Auto(SwitchContainers(menuIndexSequence[menuIndexSequence.Count - 2], - 1));
				HideNoCoins();
			}
			else if (currentContainerIndex == Containers.GemStore.GetHashCode()) {
				HideKamcordShareInstructions();
				HideGotGems();
				StartCoroutine_Auto(SwitchContainers(menuIndexSequence[menuIndexSequence.Count - 2], - 1));
				HideNoCoins();
				// Ad availability is only rechecked when an "AdManager" object exists in the
				// scene.
				if (GameObject.Find("AdManager")) {
					GameObject.Find("AdManager").SendMessage("CheckAvailability");
				}
			}
			else if (currentContainerIndex == Containers.CoinStore.GetHashCode()) {
				HideGotCoins();
				StartCoroutine_Auto(SwitchContainers(menuIndexSequence[menuIndexSequence.Count - 2], - 1));
			}
			else if (currentContainerIndex == Containers.CrossPromo.GetHashCode()) {
				StartCoroutine_Auto(SwitchContainers(menuIndexSequence[menuIndexSequence.Count - 2], - 1));
				pauseFinishMenu = false;
			}
			else {
				StartCoroutine_Auto(SwitchContainers(menuIndexSequence[menuIndexSequence.Count - 2], - 1));
				HideNoCoins();
			}
		}
	}
	
	
	/// <summary>
	/// Waits half a second of scaled time, then shows the in-game tutorial panel (index 1) and
	/// records that the tutorial has been seen.
	/// </summary>
	public IEnumerator StartTutorial() {
		Statics.canControl--;
		yield return new WaitForSeconds(0.5f);
		( (GUI_Container)menuContainers[Containers.InGame.GetHashCode()].GetComponent(typeof(GUI_Container)) ).myPanels[1]
			.SetActive(true);
		UberManager.stats[Stat.everSeenTutorial.GetHashCode()] = 1;
		Statics.tutorialActive = true;
		SwitchGuiViewToMain();
		Statics.canControl++;
	}
	
	
	/// <summary>
	/// Builds the storage grid row by row: a cell for every column in every row, plus a transformer
	/// and GUI bug wherever that column has a species at that row. It yields between placed bugs to
	/// animate them in.
	/// </summary>
	public IEnumerator PlaceGuiBugs() {
		float placeDelay = 0;
		float nextPlaceDelay = 0;
		int largestColumnSize = 0;
		int row = 0;
		int column = 0;
		float rowOffset = 0;
		float rowWidth = 0;
		float cellSize = 0;
		Vector3 cellPos = default(Vector3);
		GameObject cell = null;
		GameObject coin = null;
		GameObject transformer = null;
		Vector3 spawnPos = default(Vector3);
		Bug bug = null;
		GameObject guiBug = null;
		GUI_BugCoin bugCoin = null;
		Vector3 tutPos = default(Vector3);
		Vector3 limitPos = default(Vector3);
		
		Statics.GUI_Controllable--;
		Statics.canControl--;
		SetGuiCoins();
		placeDelay = 0.05f;
		nextPlaceDelay = 0.05f;
		cancelBugSorting = false;
		UberManager.IndexCaughtSpecies();
		largestColumnSize = UberManager.FindLargestColumnSize();
		UberManager.bugsLookAt = guiBugsLookAt;
		columns.Clear();
		row = 0;
		column = 0;
		// For example, a playground width of 1000 with a row offset of 0.05 and 5 bugs per row
		// gives rowOffset 50, rowWidth 900 and cellSize 180.
		rowOffset = GUI_Control.guiPlaygroundSize.x * guiBugRowOffset;
		rowWidth = GUI_Control.guiPlaygroundSize.x - rowOffset * 2;
		cellSize = rowWidth / guiBugsInRow;
		// The start y is half a cell below the top. Each row moves down one cell before placing,
		// so row 0 sits 1.5 cells below the top.
		cellPos = new Vector3(GUI_Control.pgTopLeft.x - cellSize / 2, GUI_Control.pgTopLeft.y - cellSize * 1.5f + cellSize, 0);
		for (column = 0; column < guiBugsInRow; column++) {
			if (columns.Count <= column) {
				columns.Add(new Column(column, new List<GameObject>(), new List<GameObject>()));
			}
		}
		for (row = 0; row < largestColumnSize; row++) {
			// Cancelling skips all remaining rows without leaving the loop.
			if (cancelBugSorting) {
				continue;
			}
			// x restarts half a cell left of the edge and grows by one cell before each placement,
			// so column 0 is centred half a cell in.
			cellPos.x = GUI_Control.pgTopLeft.x - cellSize / 2;
			cellPos.y = cellPos.y - cellSize;
			column = 0;
			foreach (List<BugSpecies> speciesColumn in UberManager.caughtColumns) {
				// The delay shrinks by 0.001 per cell from 0.05 and is clamped at zero. The first
				// cell waits 0.049 s, and after about 50 cells placement no longer pauses.
				placeDelay = nextPlaceDelay - 0.001f;
				placeDelay = Mathf.Clamp(placeDelay, 0, 10);
				nextPlaceDelay = placeDelay;
				cellPos.x = cellPos.x + cellSize;
				spawnPos = cellPos;
				// The spawn y is shifted by how far the holder has moved from its original
				// position, so new cells line up with a grid that has already scrolled.
				spawnPos.y = cellPos.y + (guiBugsHolder.position.y - bugsHolderOriginalPos);
				if (columns.Count <= column) {
					columns.Add(new Column(column, new List<GameObject>(), new List<GameObject>()));
				}
				cell = (GameObject)UnityEngine.Object.Instantiate(bugCell, spawnPos, Quaternion.identity);
				coin = coinRows[row].bugCoins[column];
				columns[column].bugCells.Add(cell);
				guiBugCells.Add(cell);
				cell.name = cell.name + (row.ToString() + ", " + column.ToString());
				( (GUI_BugCell)cell.GetComponent(typeof(GUI_BugCell)) ).myCoords = new Vector2(row, column);
				( (GUI_BugCell)cell.GetComponent(typeof(GUI_BugCell)) ).myCoin = coin;
				guiBug = null;
				if (speciesColumn.Count > row) {
					transformer = (GameObject)UnityEngine.Object.Instantiate(bugTransformer, cell.transform.position, 
						Quaternion.identity);
					guiBug = BugsManager.CreateBug(cell.transform.position, speciesColumn[row], 
						true);
				}
				// A null is added for empty slots, so each column's bug list stays indexed by row.
				columns[column].bugs.Add(guiBug);
				if (guiBug) {
					guiBug.transform.localScale = Vector3.one * (cellSize * guiBugRelativeSize);
				}
				// bugsLimitBottom is pulled down to the lowest spawn y seen so far.
				if (bugsLimitBottom.position.y > spawnPos.y) {
					limitPos = bugsLimitBottom.position;
					limitPos.y = spawnPos.y;
					bugsLimitBottom.position = limitPos;
				}
				if (guiBug) {
					guiBug.name = guiBug.name + (row.ToString() + ", " + column.ToString());
					guiBugs.Add(guiBug);
					( (SphereCollider)guiBug.GetComponent(typeof(SphereCollider)) ).radius = 0.6f;
					UberManager.SetLayerRecursively(guiBug, Layers.GuiBugs.GetHashCode());
					// Only cells that hold a bug are parented under the holder, in a cell →
					// transformer → bug hierarchy.
					cell.transform.parent = guiBugsHolder;
					transformer.transform.parent = cell.transform;
					guiBug.transform.parent = transformer.transform;
					( (GUI_BugCell)cell.GetComponent(typeof(GUI_BugCell)) ).myBug = guiBug;
					bug = (Bug)guiBug.GetComponent(typeof(Bug));
					bug.myPlaceInGrid = new Vector2(row, column);
					// The species records its own grid position, so it can be matched back to its
					// cell.
					speciesColumn[row].row = row;
					speciesColumn[row].column = column;
					bug.myTransformer = transformer.transform;
					bug.WingsVisible(false);
					bug.ConnectActivate(false);
					bug.SetParticles(0.2f);
					bug.SetAsGuiBug();
					( (GUI_BugTransformer)transformer.GetComponent(typeof(GUI_BugTransformer)) ).myBug = guiBug;
					( (GUI_BugTransformer)transformer.GetComponent(typeof(GUI_BugTransformer)) ).visibilator
						.CheckVisibility();
					bugCoin = (GUI_BugCoin)coin.GetComponent(typeof(GUI_BugCoin));
					bugCoin.activated = true;
					bugCoin.CheckGlow();
					StartCoroutine_Auto(bug.Fade(1, 0.15f / placeDelay, false));
					// The flat index is row * 5 + column; for example, row 2 column 3 gives 13.
					UberManager.bugCoinsActives[row * 5 + column + 1 - 1] = 1;
					// An itemTypeIndex of -1 marks a coin and -2 a gem, which get the active coin
					// or gem material. Any other value is shown at 0.7 alpha and freed.
					if (bugCoin.itemTypeIndex == - 1) {
						bugCoin.ChangeMtl(bugCoinActiveMtl);
					}
					else if (bugCoin.itemTypeIndex == - 2) {
						bugCoin.ChangeMtl(bugGemActiveMtl);
					}
					else {
						bugCoin.SetSpriteAlpha(0.7f);
						( (GUI_BugCoin)bugCoin.GetComponent(typeof(GUI_BugCoin)) ).Free(false);
					}
					bugCoin.activated = true;
					bugCoin.CheckGlow();
					// Waits the current delay in real time before the next bug. The wait ends
					// early when sorting is cancelled or all loops are stopped.
					while (placeDelay > 0 && !cancelBugSorting && !Statics.stopWhiles) {
						placeDelay -= RealTime.deltaTime;
						yield return null;
					}
				}
				column++;
			}
		}
		ClearUnusedCells(false);
		( (UIScrollView)bugScrollView.GetComponent(typeof(UIScrollView)) ).
			UpdateScrollbars(true);
		Statics.GUI_Controllable++;
		Statics.canControl++;
		SetActiveCoinRows();
		// The item-unlock tutorial is only shown if it is not done yet and the storage tutorial
		// has been seen. It also needs the position returned by SetItemInactiveTut to have an x
		// below 1000.
		if (UberManager.stats[Stat.doneItemUnlockTut.GetHashCode()] == 0
			&& UberManager.stats[Stat.everSeenStorageTutorial.GetHashCode()] == 1) {
			tutPos = SetItemInactiveTut();
			if (tutPos.x < 1000) {
				( (GUI_Storage)menuContainers[Containers.Storage.GetHashCode()].GetComponent(typeof(GUI_Storage)) )
					.ShowItemUnlockTut(tutPos);
			}
		}
		StartCoroutine_Auto(GuiBugsBehaviour());
	}
}
