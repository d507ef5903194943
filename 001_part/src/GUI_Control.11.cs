using UnityEngine;
using System.Collections;
using System.Collections.Generic;

[System.Serializable]
public partial class GUI_Control : MonoBehaviour {
	
	IEnumerator Start () {
		// Input stays blocked while the hidden row is laid out. The matching increments follow the
		// loop.
		Statics.GUI_Controllable--;
		Statics.canControl--;
		hiddenBugCells.Clear();
		float delay = 0.08f;
		float lastDelay = delay;
		float offset = guiPlaygroundSize.x * hiddenBugRowOffset;
		float rowWidth = guiPlaygroundSize.x - offset * 2;
		float cellSize = rowWidth / hiddenBugsInRow;
		Vector3 position = new Vector3(pgTopRight.x - offset + cellSize / 2, pgTopRight.y - offset - cellSize / 2, 0);
		for (int i = 0; i < UberManager.hiddenSpecies.Count; i++) {
			// The pause shrinks by 0.01 per bug and is clamped at zero. The first bug waits 0.07,
			// the second 0.06, and from the eighth on there is no wait.
			delay = lastDelay - 0.01f;
			delay = Mathf.Clamp(delay, 0, 10);
			lastDelay = delay;
			// Cells fill from the right edge leftwards, one cell width per step. The first centre
			// lands at pgTopRight.x - offset - cellSize/2.
			position.x -= cellSize;
			Vector3 cellPosition = position;
			GameObject cell = (GameObject)Instantiate(bugCell, cellPosition, Quaternion.identity);
			hiddenBugCells.Add(cell);
			cell.name = cell.name + ("0, " + i);
			cell.GetComponent<GUI_BugCell>().myCoords = new Vector2(0, i);
			GameObject transformer = (GameObject)Instantiate(bugTransformer, cell.transform.position, Quaternion.identity);
			GameObject bug = BugsManager.CreateBug(cell.transform.position, UberManager.hiddenSpecies[i], true);
			if (bug) bug.transform.localScale = Vector3.one * (cellSize * hiddenBugRelativeSize);
			if (!bug) continue;
			UberManager.hiddenGuiBugs.Add(bug);
			bug.GetComponent<SphereCollider>().enabled = false;
			UberManager.SetLayerRecursively(bug, (int)Layers.GuiBugs);
			cell.transform.parent = hiddenBugsHolder;
			transformer.transform.parent = cell.transform;
			bug.transform.parent = transformer.transform;
			cell.GetComponent<GUI_BugCell>().myBug = bug;
			Bug bugComponent = bug.GetComponent<Bug>();
			bugComponent.myTransformer = transformer.transform;
			bugComponent.WingsVisible(false);
			bugComponent.ConnectActivate(false);
			bugComponent.SetAsGuiBug();
			bugComponent.GuiIndicatorBug(true);
			transformer.GetComponent<GUI_BugTransformer>().myBug = bug;
			transformer.GetComponent<GUI_BugTransformer>().visibilator.doVisibility = false;
			StartCoroutine(bugComponent.Fade(1, 0.64f / delay, false));
			// Each pass yields once per frame until this bug's delay has run down. It stops early
			// when sorting is cancelled or loops are told to stop.
			while (delay > 0 && !cancelBugSorting && !Statics.stopWhiles) {
				delay -= RealTime.deltaTime;
				yield return null;
			}
		}
		ClearUnusedCells(true);
		Statics.GUI_Controllable++;
		Statics.canControl++;
		if (UberManager.stats[(int)Stat.everSeenScriptedTutorial] == 0) {
			StartCoroutine(GameObject.Find("__Gameplay").GetComponent<TutorialManager>().BeginScriptedTutorial());
			tutorialLbl.SetActive(true);
		}
	}
	
	/// <summary>
	/// Bombs found during this wave go back into scheduledBombs and explode as the next wave, 0.5 s
	/// later. This repeats until a wave schedules nothing new.
	/// </summary>
	IEnumerator StorageBombsExplode () {
		yield return new WaitForSeconds(0.5f);
		List<Vector2> toCollect = new List<Vector2>();
		List<GameObject> bombs = new List<GameObject>();
		foreach (GameObject scheduled in scheduledBombs) {
			bombs.Add(scheduled);
		}
		scheduledBombs.Clear();
		foreach (GameObject bomb in bombs) {
			if (bomb && (bomb.tag == "Bomb" || bomb.tag == "BigBomb")) {
				Bug bombBug = bomb.GetComponent<Bug>();
				toCollect.Add(bombBug.myPlaceInGrid);
				int radius = bombBug.bombRadius;
				List<GameObject> neighbours = GetNeighbours(bombBug.myPlaceInGrid, radius);
				foreach (GameObject neighbour in neighbours) {
					if (!scheduledBombs.Contains(neighbour) && !neighbour.GetComponent<Bug>().collected) {
						// A bomb in range is not collected here. It is scheduled so that it
						// explodes with its own radius in the next wave.
						if ((neighbour.tag == "Bomb" || neighbour.tag == "BigBomb" || neighbour.tag == "LineBomb") && neighbour != bomb) {
							if (!bombs.Contains(neighbour)) {
								scheduledBombs.Add(neighbour);
								neighbour.GetComponent<Bug>().Scheduled();
							}
							continue;
						}
						toCollect.Add(neighbour.GetComponent<Bug>().myPlaceInGrid);
					}
				}
			} else if (bomb && bomb.tag == "LineBomb") {
				// A line bomb clears its whole row: the same index in every column that is tall
				// enough.
				float row = bomb.GetComponent<Bug>().myPlaceInGrid.x;
				for (int c = 0; c < columns.Count; c++) {
					if (columns[c].bugs.Count > row) {
						GameObject target = columns[c].bugs[(int)row];
						if (target && !target.GetComponent<Bug>().collected && !scheduledBombs.Contains(target)) {
							if ((target.tag == "Bomb" || target.tag == "BigBomb" || target.tag == "LineBomb") && target != bomb) {
								if (!bombs.Contains(target)) {
									scheduledBombs.Add(target);
									target.GetComponent<Bug>().Scheduled();
								}
								continue;
							}
							toCollect.Add(new Vector2(row, c));
						}
					}
				}
			}
		}
		if (toCollect.Count > 0) CollectBugs(toCollect);
		if (scheduledBombs.Count > 0) StartCoroutine(StorageBombsExplode());
	}
	
	IEnumerator DestroyCollectedBug (GameObject collectedBug) {
		// This keeps DropBugs waiting until the fade-out and destruction below have finished.
		Statics.movingBugs++;
		Bug bug = collectedBug.GetComponent<Bug>();
		bug.bugsConnection.SetActive(false);
		bug.myTransformer.transform.parent = null;
		// The bug leaves guiBugs before its fade, so the remaining count is already correct when
		// DropBugs checks it.
		guiBugs.Remove(collectedBug);
		bug.DoEffects();
		yield return StartCoroutine(bug.Fade(-1, 4f, true));
		if (UberManager.visibleGuiBugs.Contains(collectedBug)) UberManager.visibleGuiBugs.Remove(collectedBug);
		Destroy(collectedBug.GetComponent<Bug>().myTransformer.gameObject);
		Destroy(collectedBug);
		Statics.movingBugs--;
	}
	
	IEnumerator DropBugs () {
		foreach (Column column in columns) {
			int gaps = 0;
			// gaps counts the empty cells below index i. The bug at i moves down by that many, so
			// with cells [empty, bug, empty, bug] the bugs land at 0 and 1.
			for (int i = 0; i < column.bugCells.Count; i++) {
				if (gaps > 0 && column.bugCells[i].GetComponent<GUI_BugCell>().myBug) {
					StartCoroutine(MoveBug(column.bugCells[i].GetComponent<GUI_BugCell>().myBug, column.bugCells[i], column.bugCells[i - gaps]));
					column.bugs[i - gaps] = column.bugCells[i].GetComponent<GUI_BugCell>().myBug;
				}
				if (!column.bugCells[i].GetComponent<GUI_BugCell>().myBug) gaps++;
			}
		}
		// MoveBug and DestroyCollectedBug hold movingBugs above zero, so checks run only after
		// every bug has settled.
		while (Statics.movingBugs != 0 && !Statics.stopWhiles) {
			yield return null;
		}
		yield return null;
		ClearUnusedCells(false);
		if (guiBugs.Count > 0) {
			bool hasCombination = CheckCombinations();
			if (!hasCombination) ShowNoCombo();
		} else if (guiBugs.Count == 0) StartCoroutine(StorageCleared());
		Statics.GUI_Controllable++;
		Statics.canControl++;
	}
	
	IEnumerator KamcordShared () {
		if (UberManager.stats[(int)Stat.didShareKamcord] == 0) {
			// The flag is saved before waiting, so only the first share leads to the award.
			UberManager.stats[(int)Stat.didShareKamcord] = 1f;
			UberManager.SaveStats();
			yield return new WaitForSeconds(1f);
			if (UberManager.stats[(int)Stat.didGetKamcordGems] == 0) {
				// The award appears only once the GUI accepts control again.
				while (Statics.GUI_Controllable == 0) {
					yield return null;
				}
				ShowKamcordGemsAward();
			}
		}
	}
	
	IEnumerator ReturnToGemStore () {
		float wait = 1f;
		Statics.GUI_Controllable--;
		while (wait > 0) {
			wait -= RealTime.deltaTime;
			yield return null;
		}
		Statics.GUI_Controllable++;
		menuContainers[(int)Containers.GemStore].BroadcastMessage("SetupButton");
		if (expectWandouijaAward) {
			// The flag is cleared first, so the app-wall reward is granted once per expectation.
			expectWandouijaAward = false;
			AwardGems(UberManager.wandoujiaAward);
			double reward = UberManager.wandoujiaAward;
			TDGAVirtualCurrency.OnReward(reward, "Opened Wdj AppWall");
			TalkingDataGA.OnEvent("Opened_WDJ_AppWall", dummyDic);
			menuContainers[(int)Containers.WdjGemsAward].GetComponent<GUI_WdjGemsContainer>().internetConnection = true;
			StartCoroutine(SwitchContainers((int)Containers.WdjGemsAward, 1));
		}
	}
	
	IEnumerator LikeFacebook () {
		UberManager uberManager = GameObject.Find("__UberManager").GetComponent<UberManager>();
		if (UberManager.stats[(int)Stat.didLikeFB] == 0) {
			// The flag is saved before the page opens. Later calls only open the page and grant
			// nothing.
			UberManager.stats[(int)Stat.didLikeFB] = 1f;
			UberManager.SaveStats();
			Application.OpenURL(uberManager.fbPageUrl);
			Statics.GUI_Controllable--;
			yield return new WaitForSeconds(3);
			UberManager.stats[(int)Stat.didGetFbLikeGems] = 1f;
			AwardGems(UberManager.fbLikeAward);
			Statics.GUI_Controllable++;
			menuContainers[(int)Containers.GemStore].SendMessage("ShowGotGems", UberManager.fbLikeAward);
		} else {
			Application.OpenURL(uberManager.fbPageUrl);
		}
	}
}
