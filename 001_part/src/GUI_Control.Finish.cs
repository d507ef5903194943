using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Object=UnityEngine.Object;
using System;

public partial class GUI_Control : MonoBehaviour
{
	
	/// <summary>
	/// Finishes the play. Done when starting the finish menu.
	/// </summary>
		
public virtual IEnumerator FinishPlay (List<BugSpecies> caughtInPlaythrough	)
    {            
		ctCnt = 0;
		
		//lower cancontrol
		Statics.canControl--;
		Statics.GUI_Controllable--;
		Statics.finishedPlay = true;
		
		//get the caught bugs which will get awarded
		int caughtInPlaythroughNo = UberManager.caughtInPlaythrough.Count; 
		
		//stop the gameSecondsTimer, it gets activated at Game Progress
		gameSecondsTimerActive = false;
		
		//check if we have seen the scripted tutorial already
		bool seenScriptedTut = false;
		// Read before AwardStarsBugs and before the flag is set further down, so the first
		// finished round still counts as unseen all the way through.
		if (UberManager.stats[(int)(Stat.everSeenScriptedTutorial)]==1)  seenScriptedTut = true;
		
		//play animation
		yield return StartCoroutine(GameObject.Find ("__MonsterController").GetComponent<MonsterController>().PlayFinishAnimation());
		

		
		//and stop the animation if button pressed
		Statics.stopAwardBugsAnim = false;	
		
		//reset caught bugs and stars gui
		caughtBugsSpawner.GetComponent<GUI_Star>().DeleteMyBugs();
		foreach(GUI_Star thisStar in finishedStars)
			thisStar.DeleteMyBugs();
		
		

	
		//clear awarded bugs and species lists
		UberManager.awardedBugsGos.Clear();
		// Both lists are cleared together: MoveAwardedBug and AddRemainingAwardedSpecies use the
		// same index into awardedBugsGos and awardedSpecies.
		UberManager.awardedSpecies.Clear();
		UberManager.bugsLookAt=guiBugsLookAt;
		
		
		caughtBugsSpawner.GetComponent<GUI_Star>().SetCaughtBugsGraphics();
		
		// Stars are awarded here, before the finish menu is shown, so awardedBugsGos and
		// awardedSpecies are already filled when AnimateAwardedBugs reads them.
		int starsGained = AwardStarsBugs(caughtInPlaythroughNo, seenScriptedTut);
		
		
		
		//hide the pointing hand
		storageTutHand.SetActive(false);
			
		//show the finish menu
		foreach(GameObject finishButton in finishButtons)
		 finishButton.SetActive(true);
		finishedScoreParent.SetActive(true);
		
		
		if(!seenScriptedTut)		
		bestScore.gameObject.SetActive(false);
		else
		bestScore.gameObject.SetActive(true);
		
		//alpha to 0.4 for all buttons in storage and menu for fade in
		foreach( Transform finishButton in finishButtons[0].transform)
		{
			UIWidget lightWid = (UIWidget)finishButton.gameObject.GetComponent(typeof(UIWidget));
			lightWid.color = new Color(lightWid.color.r, lightWid.color.g, lightWid.color.b, 0.4f);
		}

		UIWidget restartLightWid = (UIWidget)storageAtFinished.gameObject.GetComponent(typeof(UIWidget));
		restartLightWid.color = new Color(restartLightWid.color.r, restartLightWid.color.g, restartLightWid.color.b, 0.4f);

		
		//reset caught bugs label
		caughtBugsLabel.text = "0";
		UIWidget caughtBugsWidget = (UIWidget)caughtBugsLabel.gameObject.GetComponent(typeof(UIWidget));
		caughtBugsWidget.color = Color.red;
		
		//delete some of the gui and ingame bugs and move view
		yield return StartCoroutine(SwitchContainers((int)Containers.Finished, 1));

		if(GameObject.Find ("__Gameplay"))
			GameObject.Find ("__Gameplay").GetComponent<TutorialManager>().ResetTutorialIcons();
		StopNeekoDiscoDancingConsequences();
		DeleteHiddenGuiBugs();
		
		//hide inGameTutSwitch
		tutorialLbl.SetActive(false);

		//reset caughtBugs again at this exact time (which is odd but fine)
		caughtBugsLabel.text="0";
		caughtBugsWidget.color = Color.red;
		
		
		if(caughtInPlaythroughNo>0)
		{
			
			//update caughtBugs
			float caughtBugsCurrent = 0;
			int caughtBugsLastTime=0;
			float bugsCountPitch = 0.9f;
		
			// Counts up at about 10 bugs per real second. Example: 7 caught takes about 0.7s, with
			// one tick sound per whole number reached.
			while(caughtBugsCurrent< caughtInPlaythroughNo)
			{
				
				// RealTime is used here and in the other loops so the animations keep running when
				// Time.timeScale is changed.
				caughtBugsCurrent += RealTime.deltaTime*10f;

				if(Mathf.FloorToInt((int)caughtBugsCurrent) != caughtBugsLastTime)
				{
					caughtBugsLastTime = (int)caughtBugsCurrent;
				
					SoundManager.PlaySFX(SoundManager.Load("cancel_41_bugselect"), 1f,bugsCountPitch);				
					// Each tick rises by 0.025 in pitch. Example: the 10th tick plays at 0.9 + 9 ×
					// 0.025 = 1.125.
					bugsCountPitch+=0.025f;	
				
					caughtBugsLabel.text=Mathf.FloorToInt((int)caughtBugsCurrent).ToString();
				}
				
				// Colour bands for the label: under 5 is red, 5 to 9 is yellow, 10 or more is
				// green.
				if(Mathf.FloorToInt((int)caughtBugsCurrent)<5) caughtBugsWidget.color = Color.red;
				else if(Mathf.FloorToInt((int)caughtBugsCurrent)>=5 && !(caughtBugsCurrent >=10)) caughtBugsWidget.color = Color.yellow;
				else caughtBugsWidget.color = Color.green;
				yield return null;
				
			}
			
			
		}
			
		//count time		
		yield return StartCoroutine(timeCounter.CountTime());
		
		if(seenScriptedTut)
		bestScore.CheckBestScore();
		

			
		//wait a bit
		yield return new WaitForSeconds(0.6f);
		
		
		//award stars sequentially
		for(int finishStarNo=0; finishStarNo<starsGained; finishStarNo++)
		{
		
		// Once stopAwardBugsAnim is set, the remaining stars are skipped, but the loop still runs
		// to the end without waiting.
		if(!Statics.stopAwardBugsAnim)
		{		
			SoundManager.PlaySFX(SoundManager.Load("Bell Ding"),1,1);
			finishedStars[finishStarNo].StarGained();		
			yield return new WaitForSeconds(0.3f);
		}
		
		}
		
		//play transition sound
		if(starsGained<2)
		SoundManager.PlaySFX(SoundManager.Load("Fail"),0.9f,0.9f);
		else if(starsGained>1 && starsGained<=3)			
		SoundManager.PlaySFX(SoundManager.Load("Good luck instant"),0.9f,1);
		else if (starsGained>3)
		SoundManager.PlaySFX(SoundManager.Load("Victory"),0.9f,1);
		
		TryInterstitial();
		
		//wait 0.25s
		yield return new WaitForSeconds(0.25f);		

		//allow control
		Statics.GUI_Controllable++;
		
		// pauseFinishMenu holds the buttons at 0.4 alpha until it is cleared; Back from CrossPromo
		// clears it.
		while(pauseFinishMenu)
			yield return null;
		
		foreach( Transform finishButton in finishButtons[0].transform)
		{
			UIWidget lightWid = (UIWidget)finishButton.gameObject.GetComponent(typeof(UIWidget));
			lightWid.color = new Color(lightWid.color.r, lightWid.color.g, lightWid.color.b, 1f);
		}
		
		UIWidget thisLightWid = (UIWidget)storageAtFinished.gameObject.GetComponent(typeof(UIWidget));
		thisLightWid.color = new Color(thisLightWid.color.r, thisLightWid.color.g, thisLightWid.color.b, 1f);

		
		float timer =1;
		
		//finish!
		while(timer>=0 && !Statics.stopAwardBugsAnim && !Statics.stopWhiles)
		{ 
			timer-=RealTime.deltaTime;
			yield return null;}
		
		// The scripted tutorial is marked as seen whether or not the bug animation was stopped.
		if(UberManager.stats[(int)(Stat.everSeenScriptedTutorial)]==0)
		UberManager.stats[(int)(Stat.everSeenScriptedTutorial)]=1;		
		if(!Statics.stopAwardBugsAnim)
		{
		yield return StartCoroutine(AnimateAwardedBugs());
		
		//show the hand after one round
		if(Statics.scriptedTutorialActive)
		storageTutHand.SetActive(true);
		
		}
		
		//stopped anim
		if(Statics.stopAwardBugsAnim)
		AddRemainingAwardedSpecies();
		
		// Saved after both the animated path and the stopped path, so the tutorial flag and added
		// species are always written.
		UberManager.SaveStats();
		
		//see if there are ads and notify adManager about these updates
		if(GameObject.Find("AdManager"))
		GameObject.Find("AdManager").SendMessage("CheckAvailability");		
		
    }
	
	/// <summary>
	/// Awards a stars based upon the amount of bugs caught and the time played
	/// </summary>
	/// <returns>
	/// The stars based upon the amount of bugs caught.
	/// </returns>	
	/// <param name='caughtInPlaythroughNo'>
	/// Number of caught bugs
	/// </param>
public virtual int AwardStarsBugs (int caughtInPlaythroughNo, bool seenScriptedTut) 
{		
	
	int starsGained=0; //default 

	//during the first finished, award all stars, and don't care about actual habitat
	if(!seenScriptedTut)
	{
		
		//award bonus bugs
		AwardScriptedBonusSpecies();
		
		//activate before award bugs to award the bugs with normal star sprites
		foreach(GUI_Star star in finishedStars)
		{
			// Graphics are set on every star before AwardBugs runs on any of them, so awarded bugs
			// get the normal star sprites.
			star.SetAwardedBugsGraphics();
		}
		
		// The first finished round always gives all five stars, whatever was caught or however
		// long it took.
		starsGained = 5;

		foreach(GUI_Star star in finishedStars)
		{
			star.AwardBugs();
		}		

	}
	else
	{
		//activate before award bugs to award the bugs with normal star sprites
		foreach(GUI_Star star in finishedStars)
		{
			star.SetAwardedBugsGraphics();
		}

		//determine the number of stars activated	
		//1 star
		if(caughtInPlaythroughNo==0 || (caughtInPlaythroughNo <10 && !(Statics.secondsPlayed <= Statics.redLimit)))
		{
			starsGained=1;
	        finishedStars[0].AwardBugs();
		}
		//2 stars
		else if(caughtInPlaythroughNo<5 && Statics.secondsPlayed <= Statics.redLimit || 
				(caughtInPlaythroughNo>=5 && caughtInPlaythroughNo<10 && !(Statics.secondsPlayed > Statics.redLimit) && Statics.secondsPlayed > Statics.greenLimit)||
				(caughtInPlaythroughNo ==10 && !(Statics.secondsPlayed <= Statics.redLimit)))
		{
			starsGained=2;
			finishedStars[0].AwardBugs();
	        finishedStars[1].AwardBugs();
		}
		//3 stars
		else if(caughtInPlaythroughNo>=5 && caughtInPlaythroughNo<8 && Statics.secondsPlayed <= Statics.greenLimit ||
				(caughtInPlaythroughNo ==10 && !(Statics.secondsPlayed > Statics.redLimit) && !(Statics.secondsPlayed <= Statics.orangeLimit)))
		{
			starsGained=3;
	        finishedStars[0].AwardBugs();
	        finishedStars[1].AwardBugs();
			finishedStars[2].AwardBugs();
		}
		//4 stars
		else if( (caughtInPlaythroughNo==10 && !(Statics.secondsPlayed > Statics.orangeLimit)) && Statics.secondsPlayed > Statics.greenLimit ||
				  (caughtInPlaythroughNo >=8 && caughtInPlaythroughNo <10 && !(Statics.secondsPlayed > Statics.greenLimit)))
		{
			starsGained=4;
	        finishedStars[0].AwardBugs();
	        finishedStars[1].AwardBugs();
			finishedStars[2].AwardBugs();
			finishedStars[3].AwardBugs();
		}
		//5 stars
		else if(caughtInPlaythroughNo==10 && !(Statics.secondsPlayed > Statics.greenLimit))
		{
			starsGained=5;
	        finishedStars[0].AwardBugs();
	        finishedStars[1].AwardBugs();
			finishedStars[2].AwardBugs();
			finishedStars[3].AwardBugs();
			finishedStars[4].AwardBugs();			
		}
	}


	// Stays 0 if no branch matches, so FinishPlay then awards no stars and plays the "Fail" sound.
	return starsGained;
}


	/// <summary>
	/// Animates the awarded bugs. Needs some while to finish as we animate every bugs from one place to another.
	/// </summary>
public virtual IEnumerator AnimateAwardedBugs () 
{
		
	//let the bugs look at the caughtBugsSpawner
	if(!Statics.stopAwardBugsAnim)
	{
		UberManager.bugsLookAt=guiBugsLookAt;
		Statics.canControl--;
		
		// Bugs with an index below caughtInPlaythroughNo fade in fully first. Later ones wait only
		// 0.175s and may be rejected if storage fills up.
		for(int bugNo=0; bugNo < UberManager.awardedBugsGos.Count; bugNo++)
		{			
			GameObject awardedBug =null;
			
	    	//as long as this hasn't been interrupted
			if(!Statics.stopAwardBugsAnim)
			{	
			
				if(UberManager.awardedBugsGos[bugNo]!=null)
				{					
					awardedBug = UberManager.awardedBugsGos[bugNo];
					Bug awardedBugClass = (Bug)awardedBug.GetComponent(typeof(Bug));
					
					//make visible in finished level
					
					awardedBugClass.WingsVisible(true);
					awardedBugClass.ConnectActivate(false);
					awardedBugClass.Transparent(1);	
					awardedBugClass.SetSpriteDepth(1);					
					
					float randomPitch = UnityEngine.Random.Range(1,1.4f);
					SoundManager.PlaySFX(SoundManager.Load("008610236-created-creature-small-b-yippi"),1, randomPitch);			
					awardedBugClass.AwardedBugParticles();
					float timer = 0.175f;
					
					
					//bugs that will not be given in cut off anim
					if(bugNo<UberManager.caughtInPlaythroughNo)
					{
						//slowly fade in
						yield return StartCoroutine(awardedBugClass.Fade(1, 7.5f, false));	
						
					}

					//bugs that will be rejected
					else									   
					while(timer>0  && !Statics.stopAwardBugsAnim)
					{timer-=RealTime.deltaTime;
					yield return null;}
					

				
				}			
				
				// A null slot in the list starts no move.
				if(awardedBug)
				//move
				StartCoroutine(MoveAwardedBug(awardedBug, bugNo));	
			
			}
			
			
          
		}
		
		Statics.canControl++;
	
	}
}

	/// <summary>
	/// Moves the awarded bug up to the the storageTut which sits at top finished menu.
	/// </summary>
public virtual IEnumerator MoveAwardedBug(GameObject awardedBug, int awardedIndex) 
{
		
	// The canControl decrement is always matched by the increment at the end, whether or not the
	// bug moved.
	Statics.canControl--;
	Vector3 initialScale = default(Vector3);
	
	//move
	if(!Statics.stopAwardBugsAnim)
	{
		
	Vector3 initialPos = awardedBug.transform.position;
    initialScale = awardedBug.transform.localScale;
	
	Vector3 toPos = new Vector3(storageAtFinished.position.x,storageAtFinished.position.y,awardedBug.transform.position.z);
	Vector3 toScale = Vector3.one*72;

	float lerp=0;
	// A rate of 2.3 per second means the flight takes about 0.43s of real time.
	while(lerp<=1 && !Statics.stopWhiles && !Statics.stopAwardBugsAnim)
	{
		lerp+=RealTime.deltaTime*2.3f;	
		awardedBug.transform.position = Vector3.Slerp(initialPos, toPos, lerp);
		awardedBug.transform.localScale = Vector3.Slerp(initialScale, toScale, lerp);		
		yield return null;}
	
	}
	
	//bug arrived, add to storage if space is left
	if(!Statics.stopWhiles && !Statics.stopAwardBugsAnim)
	{
		
		float randomPitch=1;

		// storageLimit is checked when each bug arrives, not when it starts, so bugs arriving
		// after storage fills are rejected.
		if(UberManager.caughtSpecies.Count < Statics.storageLimit)
		{
					

			//only put in the species if not there already
			if(UberManager.awardedSpecies[awardedIndex] != null)
			{				
				// Setting the slot to null keeps the species from being added twice, even if
				// AddRemainingAwardedSpecies runs later.
				UberManager.awardedSpecies[awardedIndex] = null; //delete just for the abilty to always add a ghost			
				UberManager.caughtSpecies.Add(((Bug)awardedBug.GetComponent(typeof(Bug))).mySpeciesDef);
				UberManager.AddToSmallestColumn(((Bug)awardedBug.GetComponent(typeof(Bug))).mySpeciesDef);
				UpdateStorageLabels();
			}

			Object.Destroy(awardedBug);
			ShakeStorage();
			
			randomPitch = UnityEngine.Random.Range(0.85f, 1.15f);
			SoundManager.PlaySFX(SoundManager.Load("popup_close_15_storage"),1, randomPitch);
		}
		else
		{
		    awardedBug.transform.localScale = initialScale*0.8f;
	        StartCoroutine(RejectAwardedBug(awardedBug));
	    
			SoundManager.PlaySFX(SoundManager.Load("poing_03"),1, randomPitch);
		}
		
	}
	
	//in case we stop or wait longer
	if(awardedBug && Statics.stopAwardBugsAnim)
	Object.Destroy(awardedBug);
	
	Statics.canControl++;
		
}

	/// <summary>
	/// Rejects the awarded bug, doesn't get added to storage.
	/// </summary>
public virtual IEnumerator RejectAwardedBug(GameObject rejectedBug)
{	
	Statics.canControl--;

	ShakeRejectStorage();
	
	//find a bugrejecter that isn't played at the moment and play the animation
	GameObject bugRejecterFinished =null;
	
	// The last idle rejecter in the list is chosen. If every rejecter is playing, the first one
	// is played again.
	foreach(GameObject bugRejecter in bugRejectersFinished)
		if(!bugRejecter.animation.isPlaying)
			bugRejecterFinished = bugRejecter;
	if(!bugRejecterFinished)
		bugRejecterFinished = bugRejectersFinished[0];
	
	Animation bugRejecterAnim = (Animation)bugRejecterFinished.GetComponent(typeof(Animation));
	bugRejecterAnim.Stop();
    bugRejecterAnim.Rewind();
	bugRejecterAnim.Play();
	
	while(bugRejecterAnim.isPlaying && !Statics.stopAwardBugsAnim)
	{
		// Follows the rejecter's x and y each frame and keeps the bug's own z so its draw depth is
		// unchanged.
		rejectedBug.transform.position = new Vector3(bugRejecterFinished.transform.position.x, 
													rejectedBug.transform.position.y, 
													rejectedBug.transform.position.z);
		
		rejectedBug.transform.position = new Vector3(rejectedBug.transform.position.x,
													bugRejecterFinished.transform.position.y, 
													rejectedBug.transform.position.z);
		yield return null;
	}
	
	//after animation reset rejecter
	bugRejecterAnim.Stop();
	bugRejecterAnim.Rewind();
	
	if(rejectedBug)
	Object.Destroy(rejectedBug);

	
	Statics.canControl++;
}

public virtual void AddRemainingAwardedSpecies()
{
	for(int awardedBugNo=0; awardedBugNo < UberManager.awardedBugsGos.Count; awardedBugNo++)
	{	
		// The null check on awardedSpecies is skipped here, so a bug that already arrived but was
		// not yet destroyed can be added a second time.
		if(UberManager.awardedBugsGos[awardedBugNo]!=null && UberManager.caughtSpecies.Count < Statics.storageLimit)
		{
				
			{
				
			
				UberManager.caughtSpecies.Add(((Bug)(UberManager.awardedBugsGos[awardedBugNo].GetComponent(typeof(Bug)))).mySpeciesDef);
				UberManager.AddToSmallestColumn(((Bug)(UberManager.awardedBugsGos[awardedBugNo].GetComponent(typeof(Bug)))).mySpeciesDef);
				
				UpdateStorageLabels();
				UberManager.awardedSpecies[awardedBugNo] = null;
			}
		}
	}
}

	/// <summary>
	/// Restarts the game.
	/// </summary>

public virtual void Restart()
{	
	
    // Restarting from the finish menu stops every award coroutine still running.
    if(currentContainerIndex==(int)Containers.Finished)
	Statics.stopAwardBugsAnim=true;
	
	GameObject.Find("_Lights").transform.parent = null;
	if(Statics.scriptedTutorialActive)
	{
		storageTutHand.SetActive(false);
		Statics.scriptedTutorialActive=false;
	}
	
	StartCoroutine(StartGame());
	// Balances the canControl decrement FinishPlay made and never gave back.
	Statics.canControl++; //this needed for cancontrol = -1
	
	SwitchGuiViewToNone();
}

	/// <summary>
	/// Determines back action depending on the current container
	/// </summary>
    public virtual IEnumerator Back()
    {		
		if(currentContainerIndex == (int)Containers.Storage)
		{
			
			// menuIndexSequence[Count-2] is the container below the current one in the stack. At
			// least two entries must be present.
			if(menuIndexSequence[menuIndexSequence.Count-2] != (int)Containers.InGame) 
				ForceFinishKamcord();
			
			UberManager.visibleGuiBugs.Clear();

			HideNoCombo();
			HideItemTutMessage();
			menuContainers[(int)Containers.Storage].GetComponent<GUI_Storage>().HideItemUnlockTut();
			menuContainers[(int)Containers.Storage].GetComponent<GUI_Storage>().HideItemGetTut();
						
			
			Statics.canControl--;
			Statics.GUI_Controllable--;
			
			FadeGuiBugs();
			FadeGuiBugCoins();
			
			if(Statics.playingBugsDiscoDance)
				StopBugsDiscoDance();

			
			//enable sleep
			if(menuIndexSequence[menuIndexSequence.Count-2] != (int)Containers.InGame) 
				Screen.sleepTimeout = SleepTimeout.SystemSetting;



			//finished needs a pre-exit fade out
			if(menuIndexSequence[menuIndexSequence.Count-2] == (int)Containers.Finished)
			{
				finishedScoreParent.SetActive(false);
				//hide all buttons for fade
				foreach(GameObject button in finishButtons)
					button.SetActive(false);	

					yield return StartCoroutine(SwitchContainers(menuIndexSequence[menuIndexSequence.Count-2],-1));
					//reactivate the scrollbar
					bugScrollBar.gameObject.SetActive(true);
					((GUI_Background)menuContainers[(int)Containers.Background].GetComponent(typeof(GUI_Background))).ToMainBackground();
					DeleteGuiBugs();
					UberManager.RemoveCollected();
					Statics.atBugsMenu = false;
					UpdateStorageLabels();
					Statics.GUI_Controllable++;	
					StartCoroutine(Home());
					yield break;
			}
			

			yield return StartCoroutine(SwitchContainers(menuIndexSequence[menuIndexSequence.Count-2],-1));
			((GUI_Background)menuContainers[(int)Containers.Background].GetComponent(typeof(GUI_Background))).ToMainBackground();
			//reactivate the scrollbar
			bugScrollBar.gameObject.SetActive(true);
			DeleteGuiBugs();
			UberManager.RemoveCollected();
			
			Statics.atBugsMenu = false;
			UberManager.SaveStats();
			UpdateStorageLabels();
			Statics.canControl++;	
			Statics.GUI_Controllable++;
			
			// The rating prompt is shown only when going back to the main menu right after a
			// clear, with more than one total clear, not yet rated for this version, and with rate
			// on and age protection off.
			if(menuIndexSequence[menuIndexSequence.Count-1]==(int)Containers.MainMenu
				&& justCleared
				&& Mathf.Round(UberManager.stats[(int)(Stat.totalClearedTimes)]) > 1
				&& !UniRate.Instance.ratedThisVersion
				&& UberManager.buildInfo.rate
				&& !UberManager.buildInfo.ageProtection)
			    UniRate.Instance.PromptIfNetworkAvailable();
						
			// Cleared on every exit from storage, so the prompt can show at most once per clear.
			justCleared = false;
			
		}
		else if(currentContainerIndex == (int)Containers.InGame)
		{
			if(Statics.inCustomizationMenu)
				ToggleCustomizationMenu();
			else if(Statics.inAcsrMenu)
				ToggleAcsrMenu();
			else
	        	StartCoroutine(Pause());
		}
		else if(currentContainerIndex == (int)Containers.MainMenu)
		{
		    // On the main menu, Back asks for confirmation: Yes calls QuitApp and No calls Back.
		    SetRusr(GUI_LabelReader.labels[ (int) LabelText.QuitGame ],"QuitApp","Back");
		}
		else if(currentContainerIndex == (int)Containers.Pause)
		{	
			// Leaving pause restores gameplay settings: the screen stays on and time runs
			// normally.
			Screen.sleepTimeout = SleepTimeout.NeverSleep;
    		Time.timeScale = 1;

			yield return StartCoroutine(SwitchContainers(menuIndexSequence[menuIndexSequence.Count-2],-1));
			
			// A typeof result is never null, so UnPause always runs.
			if(typeof(SoundManager) != null)
				SoundManager.UnPause();

			Statics.canControl++;	
			ResumeKamcord();
			UnpauseNeekoDiscoDance();
			
		}
		else if(currentContainerIndex== (int)Containers.PhotoshootResult)
		{
			Screen.sleepTimeout = SleepTimeout.NeverSleep;
    		Time.timeScale = 1;

			yield return StartCoroutine(SwitchContainers(menuIndexSequence[menuIndexSequence.Count-2],-1));		
			
			
			if(typeof(SoundManager) != null)
				SoundManager.UnPause();

			Statics.canControl++;	
			ResumeKamcord();
			UnpauseNeekoDiscoDance();
			((Photoshooter)GameObject.Find("Photoshooter").GetComponent(typeof(Photoshooter))).ExitPhotoshooter();
			
		}
		else if(currentContainerIndex == (int)Containers.Finished)
		{	
			justCleared = false;
			StartCoroutine(Home());			
		}
		else if(currentContainerIndex == (int)Containers.Loading)
		{
			yield break;
		}
		else if(currentContainerIndex == (int)Containers.QualityCheck)
		{
			yield break;
		}
		else if(currentContainerIndex == (int)Containers.Rate)
		{
			CancelRate();
		}
		else if(currentContainerIndex == (int)Containers.ItemStore)
		{
			//hide the message
			HideItemMessage(0);
			
			UberManager.SaveStats();
			StartCoroutine(SwitchContainers(menuIndexSequence[menuIndexSequence.Count-2],-1));

			//disable nocoins gui
			HideNoCoins();
		}
		else if(currentContainerIndex == (int)Containers.GemStore)
		{

				//deactivate message
				HideKamcordShareInstructions();
				HideGotGems();
				StartCoroutine(SwitchContainers(menuIndexSequence[menuIndexSequence.Count-2],-1));
				//disable nocoins gui
				HideNoCoins();
				
				//see if there are ads and notify adManager about these updates
				if(GameObject.Find("AdManager"))
				GameObject.Find("AdManager").SendMessage("CheckAvailability");
		}
		else if(currentContainerIndex == (int)Containers.CoinStore)
		{
			HideGotCoins();
			StartCoroutine(SwitchContainers(menuIndexSequence[menuIndexSequence.Count-2],-1));
		}
		else if(currentContainerIndex == (int)Containers.CrossPromo)
		{	
			StartCoroutine(SwitchContainers(menuIndexSequence[menuIndexSequence.Count-2],-1));
			pauseFinishMenu = false;
		}
		else
		{			
			StartCoroutine(SwitchContainers(menuIndexSequence[menuIndexSequence.Count-2],-1));
			
			//disable nocoins gui
			HideNoCoins();
		}	
    }
	
	/// <summary>
	/// Quit App
	/// </summary>

public virtual IEnumerator QuitApp()
{	
		// For Chinese builds, the TalkingData session is ended and one frame passes before the app
		// quits.
		if(UberManager.buildInfo.chineseVersion)
		{
			TalkingDataGA.OnEnd(); 			
			yield return null;
		}
	
		Application.Quit();
}

/// <summary>
/// Forwards the command to GUI_IngameBtnsSetter
/// </summary>
public virtual void HideGUI()
{	((GUI_IngameBtnsSetter)menuContainers[(int)Containers.InGame].transform.Find("Panel_InGame").GetComponent(typeof(GUI_IngameBtnsSetter))).HideGUI();
}

/// <summary>
/// Forwards the command to GUI_IngameBtnsSetter
/// </summary>
public virtual void ToggleCustomizationMenu()
{
	StartCoroutine(((GUI_IngameBtnsSetter)menuContainers[(int)Containers.InGame].transform.Find("Panel_InGame").GetComponent(typeof(GUI_IngameBtnsSetter))).ToggleCustomizationMenu());
}

/// <summary>
/// Forwards the command to GUI_IngameBtnsSetter
/// </summary>
public virtual void ToggleAcsrMenu()
{
	StartCoroutine(((GUI_IngameBtnsSetter)menuContainers[(int)Containers.InGame].transform.Find("Panel_InGame").GetComponent(typeof(GUI_IngameBtnsSetter))).ToggleAcsrMenu());
}

/// <summary>
/// Forwards the command to GUI_IngameBtnsSetter
/// </summary>
public virtual void SwitchToSkinCustomization()
{	
		StartCoroutine(((GUI_IngameBtnsSetter)menuContainers[(int)Containers.InGame].transform.Find("Panel_InGame").GetComponent(typeof(GUI_IngameBtnsSetter))).SwitchToSkinCustomization());	
}
/// <summary>
/// Forwards the command to GUI_IngameBtnsSetter
/// </summary>
public virtual void SwitchToAcsrCustomization(int acsrPlaceIdx)
{
	StartCoroutine(((GUI_IngameBtnsSetter)menuContainers[(int)Containers.InGame].transform.Find("Panel_InGame").GetComponent(typeof(GUI_IngameBtnsSetter))).SwitchToAcsrCustomization(acsrPlaceIdx));
}

/// <summary>
/// Forwards the command to GUI_IngameBtnsSetter
/// </summary>
public virtual void SwitchToColor_1_Customization()
{
	StartCoroutine(((GUI_IngameBtnsSetter)menuContainers[(int)Containers.InGame].transform.Find("Panel_InGame").GetComponent(typeof(GUI_IngameBtnsSetter))).SwitchToColor_1_Customization());
}

/// <summary>
/// Forwards the command to GUI_IngameBtnsSetter
/// </summary>
public virtual void SwitchToColor_2_Customization()
{
	StartCoroutine(((GUI_IngameBtnsSetter)menuContainers[(int)Containers.InGame].transform.Find("Panel_InGame").GetComponent(typeof(GUI_IngameBtnsSetter))).SwitchToColor_2_Customization());
}

/// <summary>
/// Forwards the command to GUI_IngameBtnsSetter
/// </summary>
public virtual void SwitchToColor_3_Customization()
{
	StartCoroutine(((GUI_IngameBtnsSetter)menuContainers[(int)Containers.InGame].transform.Find("Panel_InGame").GetComponent(typeof(GUI_IngameBtnsSetter))).SwitchToColor_3_Customization());
}
/// <summary>
/// Switch the to color eye customization.
/// </summary>
public virtual void SwitchToColor_Eye_Customization()
{	
	StartCoroutine(((GUI_IngameBtnsSetter)menuContainers[(int)Containers.InGame].transform.Find("Panel_InGame").GetComponent(typeof(GUI_IngameBtnsSetter))).SwitchToColor_Eye_Customization());
}


/// <summary>
/// Sets the rusr and switch to rUSR container.
/// </summary>
/// <param name='rusrText'>
/// L rusr text.
/// </param>
/// <param name='rusrCommand'>
/// l rusr command.
/// </param>
/// <param name='backCommand'>
/// l back command.
/// </param>
public virtual void SetRusr(string rusrText, string rusrCommand, int rusrArgument, string backCommand)
{    

		rusrLabel.text = rusrText;
		rusrYes.@event = rusrCommand;
		// An int can never be null, so sendArgument is always set to true here.
		if (rusrArgument!=null)
		{
			rusrYes.sendArgument = true;
			rusrYes.argument = rusrArgument;
		}
		else
		rusrYes.sendArgument =false;
		
		rusrNo.@event= backCommand;   
		// Both overloads end by switching to the confirmation container with the same forward
		// direction.
		StartCoroutine(SwitchContainers((int)Containers.rSUR, 1));
}

/// <summary>
/// Sets the rusr and switch to rUSR container without an argument.
/// </summary>
/// <param name='rusrText'>
/// l rusr text.
/// </param>
/// <param name='rusrCommand'>
/// l rusr command.
/// </param>
/// <param name='backCommand'>
/// l back command.
/// </param>
public virtual void SetRusr(string rusrText, string rusrCommand, string backCommand)
{   	
		rusrLabel.text = rusrText;
		rusrYes.@event = rusrCommand;	
		rusrYes.sendArgument = false;

		rusrNo.@event= backCommand;   
		StartCoroutine(SwitchContainers((int)Containers.rSUR, 1));
}

public virtual void DeactivateTutorialAtStart()
{
		((GUI_Container)menuContainers[(int)Containers.InGame].GetComponent(typeof(GUI_Container))).myPanels[1].SetActive(false);
		Statics.tutorialActive = false;
	
		//reset tutorial switch
		tutorialSwitch.DeactivateAll();
		
		//awake defaults main as the active one thus we switch that
		tutorialSwitch.SwitchTut(tutorialSwitch.tutMain);	
}

	/// <summary>
	/// Use for the beginning except if player has seen it already
	/// </summary>
public virtual IEnumerator ForceTutorial()
{
		// Input stays blocked for the 0.5s wait and until the tutorial panel is showing.
		Statics.canControl--;
		
		//wait for some time
		yield return new WaitForSeconds(0.5f);
		
		((GUI_Container)menuContainers[(int)Containers.InGame].GetComponent(typeof(GUI_Container))).myPanels[1].SetActive(true);		
		// Marked as seen as soon as the tutorial is forced on, before the player has read it.
		UberManager.stats[(int)(Stat.everSeenTutorial)] = 1;
		Statics.tutorialActive = true;
		SwitchGuiViewToMain();
	
		//give cont
		Statics.canControl++;
}
}
