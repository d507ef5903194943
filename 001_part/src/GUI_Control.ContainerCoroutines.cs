/*
 * Runs the coroutines that move the menu between the gem store, coin store, item store, storage,
 * main menu and post-game finish screen, each ending in SwitchContainers with the target container
 * index. Statics.GUI_Controllable and Statics.canControl work as counters, stepped down and back
 * up around the waits. FinishMenu counts up the result, plays the star and sound sequence and then
 * animates awarded bugs. StorageCont and MainMenuCont set Statics.stopAwardBugsAnim when leaving
 * the finish screen, which cuts that animation short.
 */
using UnityEngine;
using System.Collections;

public partial class GUI_Control : MonoBehaviour
{
	public IEnumerator GemStoreCont()
	{
		// ctCnt only grows here and every other coroutine in this file resets it to 0, so with
		// ctEnabled set the award fires on the sixth GemStoreCont in a row with no other menu
		// entered between.
		if (ctEnabled)
		{
			ctCnt++;
			if (ctCnt == 6)
			{
				AwardGems(5000);
				AwardCoins(500000);
			}
		}
		yield return StartCoroutine(SwitchContainers((int)Containers.GemStore, 1));
	}

	public IEnumerator CoinStoreCont()
	{
		ctCnt = 0;
		yield return StartCoroutine(SwitchContainers((int)Containers.CoinStore, 1));
	}

	public IEnumerator ItemStoreCont()
	{
		ctCnt = 0;
		yield return StartCoroutine(SwitchContainers((int)Containers.ItemStore, 1));
	}

	public IEnumerator StorageCont()
	{
		ctCnt = 0;
		Debug.Log("enter storage");
		justCleared = false;
		// Entering storage resets the per-run bug count and puts the main light back to its
		// default intensity and white.
		UberManager.numberOfBugsCollected = 0;
		UberManager uberManager = (UberManager) GameObject.Find("__UberManager").GetComponent(typeof(UberManager));
		uberManager.mainLight.intensity = uberManager.mainLightDefaultIntensity;
		uberManager.mainLight.color = Color.white;
		// Until the scripted tutorial has been seen, storage stays closed: each active storage
		// label gets CheckBackLater and the coroutine ends without switching containers.
		if (UberManager.stats[(int)Stat.everSeenScriptedTutorial] == 0)
		{
			if (storageLblAtFinished.gameObject.activeInHierarchy)
			{
				storageLblAtFinished.gameObject.SendMessage("CheckBackLater");
			}
			if (storageLblAtMainMenu.gameObject.activeInHierarchy)
			{
				storageLblAtMainMenu.gameObject.SendMessage("CheckBackLater");
			}
			if (storageLblAtInGame.gameObject.activeInHierarchy)
			{
				storageLblAtInGame.gameObject.SendMessage("CheckBackLater");
			}
			yield break;
		}
		// The screen is kept from dimming while the storage view is open.
		Screen.sleepTimeout = SleepTimeout.NeverSleep;
		storageBugTut.SetActive(false);
		noComboLbl.SetActive(false);
		if (currentContainerIndex == (int)Containers.Finished)
		{
			// Leaving the finish screen: the stop flag is raised and two frames pass before going
			// on, so FinishMenu's star and award loops, which test Statics.stopAwardBugsAnim every
			// pass, can see it and stop.
			Statics.GUI_Controllable--;
			Statics.stopAwardBugsAnim = true;
			yield return null;
			yield return null;
			Statics.canControl++;
			if (Statics.scriptedTutorialActive)
			{
				storageTutHand.SetActive(false);
				Statics.scriptedTutorialActive = false;
			}
			if (!testingUI)
			{
				GameObject.Find("_Lights").transform.parent = null;
				// The flag is cleared before LoadLevel so a true value left over from an earlier
				// load cannot end the wait below early. The loop yields one frame at a time until
				// it turns true.
				level1WasLoaded = false;
				Application.LoadLevel(1);
				while (!level1WasLoaded)
				{
					yield return null;
				}
			}
			Statics.GUI_Controllable++;
		}
		((GUI_Background) menuContainers[(int)Containers.Background].GetComponent(typeof(GUI_Background))).ToStorageBackground();
		yield return StartCoroutine(SwitchContainers((int)Containers.Storage, 1));
		Statics.stopFullAnimation = true;
		Statics.atBugsMenu = true;
		((UIScrollView) bugScrollView.GetComponent(typeof(UIScrollView))).ResetPosition();
		Vector3 topLimitPos = bugsLimitTop.transform.localPosition;
		topLimitPos.y = 259;
		bugsLimitTop.transform.localPosition = topLimitPos;
		Vector3 bottomLimitPos = bugsLimitBottom.transform.localPosition;
		bottomLimitPos.y = -310.21f;
		bugsLimitBottom.transform.localPosition = bottomLimitPos;
		// Records the holder's world Y after the reset, as the reference position for later
		// scrolling.
		bugsHolderOriginalPos = guiBugsHolder.position.y;
		if (Camera.main)
		{
			Camera.main.enabled = false;
		}
		GetComponent<InputController>().scrollCollider.enabled = false;
		GetComponent<InputController>().scrollCollider.enabled = true;
		// SetGuiBugs must finish before the checks below, which read guiBugs.
		yield return StartCoroutine(SetGuiBugs());
		if (UberManager.stats[(int)Stat.everSeenStorageTutorial] == 0)
		{
			storageBugTut.SetActive(true);
			Statics.bugTutActive = true;
		}
		// The no-combination notice is only shown when at least one bug is in storage; an empty
		// storage shows nothing.
		if (guiBugs.Count > 0)
		{
			bool hasCombination = CheckCombinations();
			if (!hasCombination)
			{
				ShowNoCombo();
			}
		}
	}

	public IEnumerator MainMenuCont()
	{
		ctCnt = 0;
		Statics.stopFullAnimation = true;
		if (Statics.xRayTrue)
		{
			GameObject monsterControllerObj = GameObject.Find("__MonsterController");
			if (monsterControllerObj)
			{
				((MonsterController) monsterControllerObj.GetComponent(typeof(MonsterController))).StopXray();
			}
		}
		// GUI control is held off for one frame before the rest of the return to the main menu.
		Statics.GUI_Controllable--;
		yield return null;
		Statics.GUI_Controllable++;
		// Time scale goes back to 1 in case the game was left paused or slowed.
		Time.timeScale = 1;
		ForceFinishKamcord();
		if (currentContainerIndex == (int)Containers.Finished)
		{
			Statics.stopAwardBugsAnim = true;
		}
		GameObject.Find("_Lights").transform.parent = null;
		noCoinsSprt.SetActive(false);
		noCoinsDimmer.SetActive(false);
		SwitchGuiViewToNone();
		GameObject gameplay = GameObject.Find("__Gameplay");
		if (gameplay)
		{
			((TutorialManager) gameplay.GetComponent(typeof(TutorialManager))).ResetTutorialIcons();
		}
		if (Statics.scriptedTutorialActive)
		{
			storageTutHand.SetActive(false);
			Statics.scriptedTutorialActive = false;
		}
		// Stats are saved before the scene reload so progress made in the run is stored.
		UberManager.SaveStats();
		Statics.canControl++;
		DeleteHiddenGuiBugs();
		if (!testingUI)
		{
			Application.LoadLevel(1);
		}
		UberManager.loadedMonster = 1;
		UpdateStorageLabels();
		yield return StartCoroutine(SwitchContainers((int)Containers.MainMenu, 1));
		SoundManager.UnPause();
		StopNeekoDiscoDancingConsequences();
		// The quality switch is hidden only while quality is "Undefined".
		if (quality == "Undefined")
		{
			qualitySwitch.gameObject.SetActive(false);
		}
		else
		{
			qualitySwitch.gameObject.SetActive(true);
		}
		// The rating prompt needs all of these: a clear just happened, more than one total clear,
		// not rated this version, and a build with rating on and no age protection.
		if (justCleared && Mathf.Round(UberManager.stats[(int)Stat.totalClearedTimes]) > 1 && !UniRate.Instance.ratedThisVersion && UberManager.buildInfo.rate && !UberManager.buildInfo.ageProtection)
		{
			UniRate.Instance.PromptIfNetworkAvailable();
		}
		// justCleared is reset either way, so one clear can prompt at most once.
		justCleared = false;
		if (GameObject.Find("AdManager"))
		{
			GameObject.Find("AdManager").SendMessage("CheckAvailability");
		}
		TryInterstitial();
	}

	public IEnumerator FinishMenu()
	{
		ctCnt = 0;
		Statics.canControl--;
		Statics.GUI_Controllable--;
		Statics.finishedPlay = true;
		// The catch count is read before the finish animation and award setup run.
		int bugsCaught = UberManager.caughtInPlaythrough.Count;
		gameSecondsTimerActive = false;
		bool tutorialSeen = false;
		if (UberManager.stats[(int)Stat.everSeenScriptedTutorial] == 1)
		{
			tutorialSeen = true;
		}
		// The finish animation plays out fully before earlier star bugs are deleted and the award
		// lists are cleared.
		yield return StartCoroutine(((MonsterController) GameObject.Find("__MonsterController").GetComponent(typeof(MonsterController))).PlayFinishAnimation());
		Statics.stopAwardBugsAnim = false;
		((GUI_Star) caughtBugsSpawner.GetComponent(typeof(GUI_Star))).DeleteMyBugs();
		foreach (GUI_Star star in finishedStars)
		{
			star.DeleteMyBugs();
		}
		UberManager.awardedBugsGos.Clear();
		UberManager.awardedSpecies.Clear();
		UberManager.bugsLookAt = guiBugsLookAt;
		((GUI_Star) caughtBugsSpawner.GetComponent(typeof(GUI_Star))).SetCaughtBugsGraphics();
		int starsAwarded = AwardStarsBugs(bugsCaught, tutorialSeen);
		storageTutHand.SetActive(false);
		foreach (GameObject finishButton in finishButtons)
		{
			finishButton.SetActive(true);
		}
		finishedScoreParent.SetActive(true);
		if (!tutorialSeen)
		{
			bestScore.gameObject.SetActive(false);
		}
		else
		{
			bestScore.gameObject.SetActive(true);
		}
		// The first finish button's children and the storage button are dimmed to 40% alpha while
		// the results count up; they go back to full alpha once pauseFinishMenu is false.
		foreach (Transform child in finishButtons[0].transform)
		{
			UIWidget childWidget = child.gameObject.GetComponent<UIWidget>();
			Color childColor = childWidget.color;
			childColor.a = 0.4f;
			childWidget.color = childColor;
		}
		UIWidget storageWidget = storageAtFinished.gameObject.GetComponent<UIWidget>();
		Color storageColor = storageWidget.color;
		storageColor.a = 0.4f;
		storageWidget.color = storageColor;
		caughtBugsLabel.text = "0";
		UIWidget caughtWidget = caughtBugsLabel.gameObject.GetComponent<UIWidget>();
		caughtWidget.color = Color.red;
		yield return StartCoroutine(SwitchContainers((int)Containers.Finished, 1));
		GameObject gameplay = GameObject.Find("__Gameplay");
		if (gameplay)
		{
			((TutorialManager) gameplay.GetComponent(typeof(TutorialManager))).ResetTutorialIcons();
		}
		StopNeekoDiscoDancingConsequences();
		DeleteHiddenGuiBugs();
		tutorialLbl.SetActive(false);
		caughtBugsLabel.text = "0";
		caughtWidget.color = Color.red;
		if (bugsCaught > 0)
		{
			float countUp = 0;
			int lastShown = 0;
			float pitch = 0.9f;
			// Counts the caught total up at about ten per second of real time, with a click sound
			// that rises 0.025 in pitch per step. Example: 7 bugs takes about 0.7 s, the label is
			// red through 4 and yellow from 5 to 7; a total of 10 or more turns green once countUp
			// reaches 10.
			while (countUp < bugsCaught)
			{
				countUp += RealTime.deltaTime * 10;
				int shown = Mathf.FloorToInt(countUp);
				if (shown != lastShown)
				{
					lastShown = (int)countUp;
					SoundManager.PlaySFX(SoundManager.Load("cancel_41_bugselect"), 1f, pitch);
					pitch += 0.025f;
					caughtBugsLabel.text = shown.ToString();
				}
				if (shown < 5)
				{
					caughtWidget.color = Color.red;
				}
				else if (shown >= 5 && countUp < 10)
				{
					caughtWidget.color = Color.yellow;
				}
				else
				{
					caughtWidget.color = Color.green;
				}
				yield return null;
			}
		}
		yield return StartCoroutine(timeCounter.CountTime());
		if (tutorialSeen)
		{
			bestScore.CheckBestScore();
		}
		yield return new WaitForSeconds(0.6f);
		// Each awarded star gets a bell and a 0.3 s pause, unless stopAwardBugsAnim was raised, in
		// which case the remaining stars are skipped silently.
		for (int i = 0; i < starsAwarded; i++)
		{
			if (!Statics.stopAwardBugsAnim)
			{
				SoundManager.PlaySFX(SoundManager.Load("Bell Ding"), 1f, 1f);
				finishedStars[i].StarGained();
				yield return new WaitForSeconds(0.3f);
			}
		}
		// Closing sound by star count: 0 or 1 fail, 2 or 3 good luck, 4 or more victory.
		if (starsAwarded < 2)
		{
			SoundManager.PlaySFX(SoundManager.Load("Fail"), 0.9f, 0.9f);
		}
		else if (starsAwarded > 1 && starsAwarded <= 3)
		{
			SoundManager.PlaySFX(SoundManager.Load("Good luck instant"), 0.9f, 1f);
		}
		else if (starsAwarded > 3)
		{
			SoundManager.PlaySFX(SoundManager.Load("Victory"), 0.9f, 1f);
		}
		TryInterstitial();
		yield return new WaitForSeconds(0.25f);
		Statics.GUI_Controllable++;
		while (pauseFinishMenu)
		{
			yield return null;
		}
		foreach (Transform child in finishButtons[0].transform)
		{
			UIWidget childWidget = child.gameObject.GetComponent<UIWidget>();
			Color childColor = childWidget.color;
			childColor.a = 1f;
			childWidget.color = childColor;
		}
		storageColor = storageWidget.color;
		storageColor.a = 1f;
		storageWidget.color = storageColor;
		float awardDelay = 1f;
		// Waits up to one second of real time, ending early if the award animation or all loops
		// are told to stop.
		while (awardDelay >= 0 && !Statics.stopAwardBugsAnim && !Statics.stopWhiles)
		{
			awardDelay -= RealTime.deltaTime;
			yield return null;
		}
		if (!Statics.stopAwardBugsAnim)
		{
			// Reaching the award animation marks the scripted tutorial as seen.
			if (UberManager.stats[(int)Stat.everSeenScriptedTutorial] == 0)
			{
				UberManager.stats[(int)Stat.everSeenScriptedTutorial] = 1;
			}
			yield return StartCoroutine(AnimateAwardedBugs());
			if (Statics.scriptedTutorialActive)
			{
				storageTutHand.SetActive(true);
			}
		}
		// When the animation was stopped, or never ran, the species not yet animated are added
		// directly, so leaving early still gives every award.
		if (Statics.stopAwardBugsAnim)
		{
			AddRemainingAwardedSpecies();
		}
		UberManager.SaveStats();
		if (GameObject.Find("AdManager"))
		{
			GameObject.Find("AdManager").SendMessage("CheckAvailability");
		}
	}
}
