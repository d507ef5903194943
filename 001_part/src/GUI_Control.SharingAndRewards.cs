/*
 * Handles store purchases, social-share and offer-wall rewards, and teardown of the in-game bug
 * grid for the GUI controller. Buy methods charge coins or gems through AwardCoins/AwardGems with
 * a negative amount, then tell the in-game panel which item was bought. Share and offer-wall flows
 * set an expect flag before handing off to an external plugin, and a later callback grants gems
 * only while that flag is set. Reward coroutines lower Statics.GUI_Controllable while they wait
 * and raise it again afterwards. The last methods fade, clear or destroy bug, cell, label and coin
 * objects and empty the lists that track them.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using UnityScript.Lang;

public partial class GUI_Control : MonoBehaviour
{
	/// <summary>
	/// Charges coinPrice when UberManager.fv is false. Otherwise it charges fvCoinPrice if that is
	/// positive, or else gemPrice, and only the gem path logs a purchase event. For example, with
	/// fvCoinPrice 0 and gemPrice 20, it calls AwardGems(-20).
	/// </summary>
	public virtual void BuySkin(CustomSkin skinDef)
	{
		if (!UberManager.fv) {
			AwardCoins(-skinDef.coinPrice);
			((GUI_IngameBtnsSetter)menuContainers[(int)Containers.InGame].transform.Find("Panel_InGame").GetComponent(typeof(GUI_IngameBtnsSetter))).BoughtSkin(skinDef.skinIndex);
		}else{
			if (skinDef.fvCoinPrice > 0) {
				AwardCoins(-skinDef.fvCoinPrice);
				((GUI_IngameBtnsSetter)menuContainers[(int)Containers.InGame].transform.Find("Panel_InGame").GetComponent(typeof(GUI_IngameBtnsSetter))).BoughtSkin(skinDef.skinIndex);
			}else{
				AwardGems(-skinDef.gemPrice);
				((GUI_IngameBtnsSetter)menuContainers[(int)Containers.InGame].transform.Find("Panel_InGame").GetComponent(typeof(GUI_IngameBtnsSetter))).BoughtSkin(skinDef.skinIndex);
				TDGAItem.OnPurchase("Skin_0" + skinDef.skinIndex, 1, skinDef.gemPrice);
			}
		}
	}
	
	public virtual void AskToBuyAcsr(CustomAcsr acsrItem)
	{
		// The prompt opens only once the monster is ready; otherwise the request is silently
		// ignored.
		if (MonsterController.monsterReady) {
			((GUI_IngameBtnsSetter)menuContainers[(int)Containers.InGame].transform.Find("Panel_InGame").GetComponent(typeof(GUI_IngameBtnsSetter))).ShowRusr(false, false, true, null, null, acsrItem);
		}
	}
	
	/// <summary>
	/// Uses the same price choice as BuySkin, applied to accessories.
	/// </summary>
	public virtual void BuyAcsr(CustomAcsr acsrDef)
	{
		if (!UberManager.fv) {
			AwardCoins(-acsrDef.coinPrice);
			((GUI_IngameBtnsSetter)menuContainers[(int)Containers.InGame].transform.Find("Panel_InGame").GetComponent(typeof(GUI_IngameBtnsSetter))).BoughtAcsr(acsrDef.acsrIndex);
		}else{
			if (acsrDef.fvCoinPrice > 0) {
				AwardCoins(-acsrDef.fvCoinPrice);
				((GUI_IngameBtnsSetter)menuContainers[(int)Containers.InGame].transform.Find("Panel_InGame").GetComponent(typeof(GUI_IngameBtnsSetter))).BoughtAcsr(acsrDef.acsrIndex);
			}else{
				AwardGems(-acsrDef.gemPrice);
				((GUI_IngameBtnsSetter)menuContainers[(int)Containers.InGame].transform.Find("Panel_InGame").GetComponent(typeof(GUI_IngameBtnsSetter))).BoughtAcsr(acsrDef.acsrIndex);
				TDGAItem.OnPurchase("Accessory_" + acsrDef.name, 1, acsrDef.gemPrice);
			}
		}
	}
	
	public virtual void HideIngameMessage(int goToGemstore)
	{
		((GUI_IngameBtnsSetter)menuContainers[(int)Containers.InGame].transform.Find("Panel_InGame").GetComponent(typeof(GUI_IngameBtnsSetter))).HideRusr();
		
		// Only the value 1 opens the gem store and saves stats; any other value just hides the
		// message.
		if (goToGemstore == 1) {
			StartCoroutine_Auto(this.GemstoreMenu());
			UberManager.SaveStats();
		}
	}
	
	// KAMCORD 
	public virtual void ShowKamcordShareInstructions(int gemsAwarded)
	{
		menuContainers[(int)Containers.GemStore].SendMessage("ShowKamcordShareInstructions", gemsAwarded);
	}
	
	public virtual void HideKamcordShareInstructions ()
	{
		menuContainers[(int)Containers.GemStore].SendMessage("HideKamcordShareInstructions");
	}
	
	/// <summary>
	/// The didShareKamcord flag makes this run once, and it is saved before the wait so a second
	/// share does nothing. After one second it waits until GUI_Controllable is nonzero, then grants
	/// gems if they were not already granted.
	/// </summary>
	public virtual IEnumerator SharedKamcordToSocial()
	{
		if (UberManager.stats[(int)Stat.didShareKamcord] == 0) {
			UberManager.stats[(int)Stat.didShareKamcord] = 1;
			UberManager.SaveStats();
			yield return new WaitForSeconds(1);
			if (UberManager.stats[(int)Stat.didGetKamcordGems] == 0) {
				while (Statics.GUI_Controllable == 0)
					yield return null;
				
				ShowKamcordGemsAward();
			}
		}
	}
	
	/// <summary>
	/// The flag is set before the gems are added, so later share callbacks skip the award.
	/// </summary>
	public virtual void ShowKamcordGemsAward()
	{
		// mark done
		UberManager.stats[(int)Stat.didGetKamcordGems] = 1;
		AwardGems(UberManager.kamcordShareAward);
		
		StartCoroutine_Auto(SwitchContainers((int)Containers.KamcordGemsAward, 1));
	}
	
	
	// WECHAT
	public virtual void SetWechatAppExistBool(bool isInstalled)
	{
		wcInstalled = isInstalled;
	}

	/// <summary>
	/// The expect flag is set before the share message goes out, so DidShareToWeChat can tell this
	/// request apart. DontRequireReceiver means a missing handler on the share object raises no
	/// error. Without the app, it shows the same container that ShowNoWeChat shows.
	/// </summary>
	public virtual void WeChatGameShare()
	{
		if (wcInstalled) {
			doExpectWechatAdShare = true;
			GameObject.Find("ChinaShare").SendMessage("ShareAd", SendMessageOptions.DontRequireReceiver);
		} else
			StartCoroutine_Auto(SwitchContainers((int)Containers.WechatGemsAward, 1));
	}
	
	public virtual void ShowNoWeChat()
	{
		StartCoroutine_Auto(SwitchContainers((int)Containers.WechatGemsAward, 1));
	}

	/// <summary>
	/// Gems are given only when an ad share was expected, and the day is stored as an eight-digit
	/// year-month-day string. Both flags are cleared on every callback, so a repeat callback earns
	/// nothing.
	/// </summary>
	public virtual void DidShareToWeChat()
	{
		UnityEngine.Debug.Log("did share wechat, expected: " + doExpectWechatAdShare);
		if (doExpectWechatAdShare) {
			string date = System.DateTime.Now.ToString("yyyyMMdd");
			PlayerPrefsElite.SetString("lastTimeSharedWechat", date);
			ShowWechatGemsAward();
		} else if (doExpectPhotoshare) {
			TalkingDataGA.OnEvent("Shared_Photo_To_WeChat", dummyDic);
		}
		
		doExpectWechatAdShare = false;
		doExpectPhotoshare = false;
	}

	/// <summary>
	/// Clearing both flags on failure keeps a later success callback from granting a reward for
	/// this attempt.
	/// </summary>
	public virtual void FailedShareToWeChat()
	{
		doExpectWechatAdShare = false;
		doExpectPhotoshare = false;
	}


	
	public virtual void ShowWechatGemsAward()
	{
		menuContainers[(int)Containers.GemStore].BroadcastMessage("SetupButton");
		AwardGems(UberManager.wechatAward);
		// give gems
		double gainedDouble = (double)UberManager.wechatAward;
		
		TDGAVirtualCurrency.OnReward(gainedDouble, "Shared Ad To WeChat");
		
		TalkingDataGA.OnEvent("Shared_Link_To_WeChat", dummyDic);
		StartCoroutine_Auto(SwitchContainers((int)Containers.WechatGemsAward, 1));
	}
	
	
	// WANDOUIJIA
	public virtual void WandouijaIncentiveOfferwall()
	{
		// Without a connection, the award container is flagged as offline and shown, and no
		// attempt is counted.
		if (!CheckChineseConnection()) {
			((GUI_WdjGemsContainer)menuContainers[(int)Containers.WdjGemsAward].GetComponent(typeof(GUI_WdjGemsContainer))).internetConnection = false;
			StartCoroutine_Auto(SwitchContainers((int)Containers.WdjGemsAward, 1));
		} else {
			expectWandouijaAward = true;		
			string date = System.DateTime.Now.ToString("yyyyMMdd");
			PlayerPrefsElite.SetString("lastTimeSeenWandoujia", date);
			
			// The stored attempt count is raised by one before the wall opens, so 2 becomes 3, and
			// it is saved at once.
			int wdjAttempt = (int)UberManager.stats[(int)Stat.wandoujiaAttempt];
			wdjAttempt++;
			
			UnityEngine.Debug.Log("attempt: " + wdjAttempt);
			
			UberManager.stats[(int)Stat.wandoujiaAttempt] = wdjAttempt;
			
			UberManager.SaveStats();
			
			WOMPlugin.OpenAppWall("YOUR_WANDOUJIA_APP_KEY");
		}
	}
	
	public string connectionCheckUrl = "http://www.baidu.com";

	/// <summary>
	/// Returns true as soon as the stream opens, and any exception gives false. The finally block
	/// still disposes the client and the stream after the return value is set.
	/// </summary>
	public virtual bool CheckChineseConnection()
	{
		System.Net.WebClient wc = null;
		System.IO.Stream stream = null;
		
		try
		{
			wc = new System.Net.WebClient();
			stream = wc.OpenRead(connectionCheckUrl);
			return true;
		}
		catch (Exception)
		{
			return false;
		}
		finally
		{
			if ((object)wc != null)
				wc.Dispose();
			
			if ((object)stream != null)
				stream.Dispose();
		}
	}
	
	/// <summary>
	/// Locks the GUI for one second of real time, then refreshes the gem store buttons. The flag is
	/// cleared before the gems are added, so only the first call after opening the wall grants the
	/// award.
	/// </summary>
	public virtual IEnumerator ShowWandouijaGemsAward()
	{
		float timer = 1f;
		Statics.GUI_Controllable--;
		while (timer > 0) {
			timer -= RealTime.deltaTime;
			yield return null;	
		}
		Statics.GUI_Controllable++;
		
		menuContainers[(int)Containers.GemStore].BroadcastMessage("SetupButton");

		if (expectWandouijaAward) {
			expectWandouijaAward = false;
			AwardGems(UberManager.wandoujiaAward);
			// give gems
			double gainedDouble = (double)UberManager.wandoujiaAward;
			TDGAVirtualCurrency.OnReward(gainedDouble, "Opened Wdj AppWall");
			TalkingDataGA.OnEvent("Opened_WDJ_AppWall", dummyDic);
			
			((GUI_WdjGemsContainer)menuContainers[(int)Containers.WdjGemsAward].GetComponent(typeof(GUI_WdjGemsContainer))).internetConnection = true;
			StartCoroutine_Auto(SwitchContainers((int)Containers.WdjGemsAward, 1));
		}
	}
	
	
	// AGE PROTECTION //
	public virtual void ShowAgeProtection(String receiverGo, String eventToExecute, int argument)
	{
		// Shows the container first, then gives it the receiver object name, the event name and
		// the argument to keep.
		StartCoroutine_Auto(SwitchContainers((int)Containers.AgeProtection, 1));
		((GUI_AgeProtection)menuContainers[(int)Containers.AgeProtection].GetComponent(typeof(GUI_AgeProtection))).SetDirectionGoal(
			receiverGo, eventToExecute, argument
		);
	}
	
	
	public virtual IEnumerator LikeFbPage()
	{
		// Looks up the manager instance, because the page URL is an instance field, not a static
		// one.
		UberManager uberManager = (UberManager)GameObject.Find("__UberManager").GetComponent(typeof(UberManager));
		
		// The first call saves didLikeFB, opens the page, and keeps the GUI locked for three
		// seconds before granting gems and showing them in the store. Later calls only open the
		// page.
		if (UberManager.stats[(int)Stat.didLikeFB] == 0) {
			UberManager.stats[(int)Stat.didLikeFB] = 1;
			UberManager.SaveStats();
			Application.OpenURL(uberManager.fbPageUrl);
			Statics.GUI_Controllable--;
			yield return new WaitForSeconds(3);
			
			 UberManager.stats[(int)Stat.didGetFbLikeGems] = 1;
			AwardGems(UberManager.fbLikeAward);
			Statics.GUI_Controllable++;
			
			menuContainers[(int)Containers.GemStore].SendMessage("ShowGotGems", UberManager.fbLikeAward);
		} else
			Application.OpenURL(uberManager.fbPageUrl);
	}
	
	public virtual void OpenFbPage()
	{
		UberManager uberManager = (UberManager)GameObject.Find("__UberManager").GetComponent(typeof(UberManager));
		Application.OpenURL(uberManager.fbPageUrl);
	}

	/// <summary>
	/// Removes cells whose bug component has no bug, from every column and from guiBugCells. The
	/// bug entries are trimmed at the same time.
	/// </summary>
	public virtual void ClearUnusedCells(bool deleteCoins)
	{
		List<GameObject> bugCellsToRemove = new List<GameObject>();
		List<int> bugIndexToRemove = new List<int>();
		List<GameObject> bugCellsToDestroy = new List<GameObject>();
		
		foreach( Column col in columns) {
			bugCellsToRemove.Clear();
			bugIndexToRemove.Clear();
			for( int i = 0; i < col.bugCells.Count; i++) {
				if ( !((GUI_BugCell)col.bugCells[i].GetComponent(typeof(GUI_BugCell))).myBug) {
					bugCellsToDestroy.Add(col.bugCells[i]);
					bugIndexToRemove.Add(i);
					bugCellsToRemove.Add(col.bugCells[i]);
				}
			}
			foreach( GameObject go in bugCellsToRemove ) {
				col.bugCells.Remove(go);
				guiBugCells.Remove(go);
			}
			// Removes as many entries as were found, starting at the first unused index. For
			// example, unused cells at 3 and 4 remove bugs[3] and bugs[4].
			if ( bugIndexToRemove.Count > 0 )
				col.bugs.RemoveRange(bugIndexToRemove[0], bugIndexToRemove.Count);
		}
		
		foreach( GameObject go in bugCellsToDestroy) {
			GameObject coin = ((GUI_BugCell)go.GetComponent(typeof(GUI_BugCell))).myCoin;
			
			// When coins are kept, each one moves back under guiBugsHolder and is freed. Otherwise
			// it is only dropped from the coin row picked by the cell's x coordinate.
			if (!deleteCoins) {
				coin.transform.parent = guiBugsHolder;
				((GUI_BugCoin)coin.GetComponent(typeof(GUI_BugCoin))).Free(true);
			} else {
				coinRows[(int)((GUI_BugCell)go.GetComponent(typeof(GUI_BugCell))).myCoords.x].bugCoins.Remove(coin);
			}
			UnityEngine.Object.Destroy(go);
		}
	}
	
	public virtual void FadeGuiBugs()
	{
		// Setting cancelBugSorting lets any running sort stop before bugs start fading.
		cancelBugSorting = true;
		foreach (GameObject go in guiBugs) {
			StartCoroutine_Auto(((Bug)go.GetComponent(typeof(Bug))).Fade(-1, 4f, false));
		}
		
		GameObject gcam = GameObject.Find("_Camera_Main");
		if (gcam)
			((Camera)gcam.GetComponent(typeof(Camera))).enabled = true;
	}

	public virtual void DeleteGuiBugs()
	{
		cancelBugSorting = true;
		// Walks guiBugs by index and uses the same index for cells and labels. Labels are read
		// only when that list is non-empty.
		int iMax = guiBugs.Count;
		GameObject go, goLabel, goCell;
		for (int i = 0; i < iMax; i++) {
			go = guiBugs[i];
			goLabel = null;
			goCell = guiBugCells[i];
	
			if (guiBugLabels.Count > 0)
				goLabel = guiBugLabels[i];
			if (go) {
				// Destroys the bug's transformer object as well as the bug itself.
				UnityEngine.Object.Destroy(((Bug)go.GetComponent(typeof(Bug))).myTransformer.gameObject);
				UnityEngine.Object.Destroy(go);
			}
			if (goLabel)
				UnityEngine.Object.Destroy(goLabel);
			if (goCell)
				UnityEngine.Object.Destroy(goCell);
		}
		
		foreach (GameObject coin in guiBugCoins) {
			if (coin) {
				UnityEngine.Object.Destroy(coin);
			}
		}
		
		if (Camera.main)
			UberManager.bugsLookAt = Camera.main.transform;
		
		// Every tracking list is emptied after destruction, so later code starts from an empty
		// grid.
		columns.Clear();
		guiBugs.Clear();
		guiBugCells.Clear();
		guiBugLabels.Clear();
		guiBugCoins.Clear();
		guiBugActiveCoins.Clear();
		coinRows.Clear();
		activeCoinRows.Clear();
	}


	public virtual void FadeGuiBugCoins()
	{
		// Sets alpha to zero on four shared materials, which hides every object that uses them at
		// once.
		float alpha = 0;
		Color col = bugCoinMtl.color;
		col.a = alpha;
		bugCoinMtl.color = col;
		
		alpha = 0;
		col = bugCoinActiveMtl.color;
		col.a = alpha;
		bugCoinActiveMtl.color = col;
		
		alpha = 0;
		col = bugGemMtl.color;
		col.a = alpha;
		bugGemMtl.color = col;
		
		alpha = 0;
		col = bugGemActiveMtl.color;
		col.a = alpha;
		bugGemActiveMtl.color = col;
		
		foreach (GameObject coin in guiBugCoins) {
			// Only coins with a non-negative item type index get their sprite hidden and their
			// collider disabled, so hidden coins no longer receive hits.
			if (coin && 
			((GUI_BugCoin)coin.GetComponent(typeof(GUI_BugCoin))).itemTypeIndex >= 0)
			{	
					((GUI_BugCoin)coin.GetComponent(typeof(GUI_BugCoin))).SetSpriteAlpha(0);
					((GUI_BugCoin)coin.GetComponent(typeof(GUI_BugCoin))).DisableSpriteCollider();
			}	
		}
	}
}
