/*
 * Coroutines that remove collected bugs, slide the remaining bugs in each column toward lower
 * indices to close gaps, and grant one-time gem rewards for sharing, returning to the gem store
 * and liking the Facebook page. The static counters Statics.movingBugs, Statics.GUI_Controllable
 * and Statics.canControl are shared between them to track animations in progress and to gate
 * input.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public partial class GUI_Control : MonoBehaviour {
	
	IEnumerator DestroyCollectedBug (GameObject collectedBug) {
		// Counting this bug as moving keeps DropBugs waiting until the fade and destruction
		// finish.
		Statics.movingBugs++;
		Bug bug = collectedBug.GetComponent<Bug>();
		bug.bugsConnection.SetActive(false);
		bug.myTransformer.transform.parent = null;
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
			// gaps counts the empty cells seen so far, so each bug moves down by that many cells;
			// for cells [bug, empty, bug], the bug at index 2 moves to index 1.
			for (int i = 0; i < column.bugCells.Count; i++) {
				if (gaps > 0 && column.bugCells[i].GetComponent<GUI_BugCell>().myBug) {
					StartCoroutine(MoveBug(column.bugCells[i].GetComponent<GUI_BugCell>().myBug, column.bugCells[i], column.bugCells[i - gaps]));
					column.bugs[i - gaps] = column.bugCells[i].GetComponent<GUI_BugCell>().myBug;
				}
				if (!column.bugCells[i].GetComponent<GUI_BugCell>().myBug) gaps++;
			}
		}
		// Wait until every move and fade has finished, unless Statics.stopWhiles asks loops to
		// stop.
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
		// The flag is set and saved before the wait, so a second share during that second gives no
		// second award.
		if (UberManager.stats[(int)Stat.didShareKamcord] == 0) {
			UberManager.stats[(int)Stat.didShareKamcord] = 1f;
			UberManager.SaveStats();
			yield return new WaitForSeconds(1f);
			if (UberManager.stats[(int)Stat.didGetKamcordGems] == 0) {
				// The award is held back until GUI input is enabled again.
				while (Statics.GUI_Controllable == 0) {
					yield return null;
				}
				ShowKamcordGemsAward();
			}
		}
	}
	
	IEnumerator ReturnToGemStore () {
		float wait = 1f;
		// Input is blocked for one second of RealTime before the store buttons are set up again.
		Statics.GUI_Controllable--;
		while (wait > 0) {
			wait -= RealTime.deltaTime;
			yield return null;
		}
		Statics.GUI_Controllable++;
		menuContainers[(int)Containers.GemStore].BroadcastMessage("SetupButton");
		if (expectWandouijaAward) {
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
		// Only the first like awards gems, three seconds after the page opens; later likes just
		// open the page.
		if (UberManager.stats[(int)Stat.didLikeFB] == 0) {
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
