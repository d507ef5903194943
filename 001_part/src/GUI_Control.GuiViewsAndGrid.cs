/*
 * Drives the in-game tutorial panel and its hint views, and builds the storage screen's grid. The
 * grid has a block of coin slots, then caught bugs placed cell by cell over those coins, plus one
 * row of hidden-species indicator bugs. SetGuiBugs calls SetGuiCoins first, because each bug cell
 * links to the coin at the same row and column and marks that coin active in
 * UberManager.bugCoinsActives. Both grid coroutines lower Statics.GUI_Controllable and
 * Statics.canControl while they animate and raise them again when they finish. The bomb and
 * clear-storage methods turn grid places into lists for CollectBugs.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Object = UnityEngine.Object;
using UnityScript.Lang;
using Boo.Lang.Runtime;

public partial class GUI_Control : MonoBehaviour
{
	/// <summary>
	/// Toggles the tutorial on the in-game container's panel at index 1, using
	/// Statics.tutorialActive as the current state. Turning it on also records the
	/// everClickedTutorial stat as 1. Turning it off also hides tutorialHand.
	/// </summary>
	public virtual void Tutorial()
	{
		if (!Statics.tutorialActive)
		{
			((GUI_Container)menuContainers[Containers.InGame.GetHashCode()].GetComponent(typeof(GUI_Container))).myPanels[1].SetActive(true);
			UberManager.stats[Stat.everClickedTutorial.GetHashCode()] = 1f;
			Statics.tutorialActive = true;
		}
		else
		{
			((GUI_Container)menuContainers[Containers.InGame.GetHashCode()].GetComponent(typeof(GUI_Container))).myPanels[1].SetActive(false);
			tutorialHand.SetActive(false);
			Statics.tutorialActive = false;
		}
	}

	/// <summary>
	/// Each scripted view turns on the tutorial panel before switching, so the hint is visible even
	/// if Tutorial() was never clicked.
	/// </summary>
	public virtual void SwitchGuiViewToScriptedTutorial_Arm()
	{
		((GUI_Container)menuContainers[Containers.InGame.GetHashCode()].GetComponent(typeof(GUI_Container))).myPanels[1].SetActive(true);
		tutorialSwitch.SwitchTut(tutorialSwitch.tutScriptedArm);
	}

	public virtual void SwitchGuiViewToScriptedHead()
	{
		((GUI_Container)menuContainers[Containers.InGame.GetHashCode()].GetComponent(typeof(GUI_Container))).myPanels[1].SetActive(true);
		tutorialSwitch.SwitchTut(tutorialSwitch.tutScriptedHead);
	}

	public virtual void SwitchGuiViewToScriptedPolyps()
	{
		((GUI_Container)menuContainers[Containers.InGame.GetHashCode()].GetComponent(typeof(GUI_Container))).myPanels[1].SetActive(true);
		tutorialSwitch.SwitchTut(tutorialSwitch.tutScriptedPolyps);
	}

	/// <summary>
	/// During the scripted tutorial the free views are ignored, so this and the other ignored calls
	/// leave the scripted hint in place.
	/// </summary>
	public virtual void SwitchGuiViewToMouth()
	{
		if (!Statics.scriptedTutorialActive)
		{
			tutorialSwitch.SwitchTut(tutorialSwitch.tutMouth);
		}
	}

	/// <summary>
	/// Advances the scripted tutorial in stages. Until the armpit bug is found, the arm hint shows.
	/// Once it is found, but the head bug is not, the head hint shows and the head bug's jump
	/// coroutine starts. When both are found, nothing changes here.
	/// </summary>
	public virtual void SwitchGuiViewToMain()
	{
		if (!Statics.scriptedTutorialActive)
		{
			tutorialSwitch.SwitchTut(tutorialSwitch.tutMain);
		}
		if (!Statics.foundArmpitTutBug && Statics.scriptedTutorialActive)
		{
			SwitchGuiViewToScriptedTutorial_Arm();
		}
		if (Statics.foundArmpitTutBug && !Statics.foundHeadTutBug && Statics.scriptedTutorialActive)
		{
			SwitchGuiViewToScriptedHead();
			// Looks up the TutorialManager on the object named "__Gameplay" on every call, so that
			// object must exist while the scripted tutorial runs.
			StartCoroutine(((TutorialManager)GameObject.Find("__Gameplay").GetComponent(typeof(TutorialManager))).HeadBugJumps());
		}
	}

	public virtual void SwitchGuiViewToHead()
	{
		if (!Statics.scriptedTutorialActive)
		{
			tutorialSwitch.SwitchTut(tutorialSwitch.tutHead);
		}
		else if (Statics.scriptedTutorialActive && Statics.huntedArmpitTutBug && !Statics.foundHeadTutBug)
		{
			SwitchGuiViewToScriptedPolyps();
		}
	}

	public virtual void SwitchGuiViewToFootL()
	{
		if (!Statics.scriptedTutorialActive)
		{
			tutorialSwitch.SwitchTut(tutorialSwitch.tutFootL);
		}
	}

	public virtual void SwitchGuiViewToFootR()
	{
		if (!Statics.scriptedTutorialActive)
		{
			tutorialSwitch.SwitchTut(tutorialSwitch.tutFootR);
		}
	}

	/// <summary>
	/// The eye index is passed straight to SwitchTutEye; no range check happens here.
	/// </summary>
	public virtual void SwitchGuiViewToEye(int eyeIndex)
	{
		if (!Statics.scriptedTutorialActive)
		{
			tutorialSwitch.SwitchTutEye(eyeIndex);
		}
	}

	public virtual void SwitchGuiViewToNone()
	{
		tutorialSwitch.SwitchTut((GameObject)null);
	}

	/// <summary>
	/// Points the bug hint hand at the given bug's transform before showing the bug hint.
	/// </summary>
	public virtual void StartBugTut(GameObject bugToFollow)
	{
		bugTutHand.myParent = bugToFollow.transform;
		tutorialSwitch.SwitchTut(tutorialSwitch.tutBug);
	}

	/// <summary>
	/// SwitchTut(null) may overwrite previousTut, so the value is saved first and written back
	/// afterwards. ReturnToPreviousTut can then still go back to the view that was showing before
	/// the bug hint.
	/// </summary>
	public virtual void StopBugTut()
	{
		GameObject savedPreviousTut = null;
		savedPreviousTut = tutorialSwitch.previousTut;
		bugTutHand.myParent = null;
		tutorialSwitch.SwitchTut((GameObject)null);
		tutorialSwitch.previousTut = savedPreviousTut;
	}

	public virtual void ReturnToPreviousTut()
	{
		bugTutHand.myParent = null;
		tutorialSwitch.SwitchTut(tutorialSwitch.previousTut);
	}

	public virtual void ForcePreviousTutToDefault()
	{
		tutorialSwitch.previousTut = tutorialSwitch.tutMain;
	}

	/// <summary>
	/// Calls the method named by the event on every script attached to self's GameObject. With
	/// DontRequireReceiver, a name that no method matches is silently ignored.
	/// </summary>
	public static void GuiEvent(string @event)
	{
		self.SendMessage(@event, SendMessageOptions.DontRequireReceiver);
	}

	public static void GuiEvent(string @event, int argument)
	{
		self.SendMessage(@event, argument, SendMessageOptions.DontRequireReceiver);
	}

	/// <summary>
	/// Lays out the coin slots row by row and links each one to its storage entry. Positions start
	/// half a cell left of and above the playground's top-left corner, and are advanced before use.
	/// For example, with guiPlaygroundSize.x 10, guiBugRowOffset 0.1 and guiBugsInRow 5, rowOffset
	/// is 1, rowWidth is 8 and cellSize is 1.6. The first coin's centre then lands at pgTopLeft +
	/// (0.8, -2.4).
	/// </summary>
	public virtual void SetGuiCoins()
	{
		int rowIndex = 0;
		int columnIndex = 0;
		float rowOffset = guiPlaygroundSize.x * guiBugRowOffset;
		float rowWidth = guiPlaygroundSize.x - rowOffset * 2f;
		float cellSize = rowWidth / guiBugsInRow;
		Vector3 cellPos = new Vector3(pgTopLeft.x - cellSize / 2f, pgTopLeft.y - cellSize * 1.5f + cellSize, 0f);
		GameObject newBugCoin = null;
		Vector3 spawnPos = default(Vector3);
		// The number of rows is Statics.storageLimit divided by guiBugsInRow, and each row gets
		// its own CoinRow in coinRows.
		for (rowIndex = 0; rowIndex < Statics.storageLimit / guiBugsInRow; rowIndex++)
		{
			cellPos.x = pgTopLeft.x - cellSize / 2f;
			cellPos.y -= cellSize;
			columnIndex = 0;
			coinRows.Add(new CoinRow(rowIndex, new List<GameObject>()));
			for (int i = 1; i <= guiBugsInRow; i++)
			{
				bool isItem = false;
				bool isGem = false;
				cellPos.x += cellSize;
				spawnPos = cellPos;
				// Shifts the coin by how far guiBugsHolder has moved from its original height, so
				// coins line up with a scrolled holder.
				spawnPos.y = cellPos.y + (guiBugsHolder.position.y - bugsHolderOriginalPos);
				// Slots are numbered from 1 with five per row: row 2, column i 3 gives slot 13,
				// which reads storage entry 12 and bugCoinsActives entry 12.
				int slotNumber = rowIndex * 5 + i;
				newBugCoin = (GameObject)Object.Instantiate(bugCoin, spawnPos, Quaternion.identity);
				GUI_BugCoin coinScript = (GUI_BugCoin)newBugCoin.GetComponent(typeof(GUI_BugCoin));
				// A storage entry with x of 0 or more is an item. An x of -2 is a gem. Any other
				// negative x leaves a plain coin.
				if (!(UberManager.storageItems[slotNumber - 1].x < 0f))
				{
					coinScript.SetItem(UberManager.storageItems[slotNumber - 1]);
					isItem = true;
				}
				else if (UberManager.storageItems[slotNumber - 1].x == -2f)
				{
					isGem = true;
					coinScript.SetGem();
				}
				newBugCoin.name = newBugCoin.name + rowIndex.ToString() + ", " + columnIndex;
				coinRows[rowIndex].bugCoins.Add(newBugCoin);
				newBugCoin.transform.parent = guiBugsHolder;
				guiBugCoins.Add(newBugCoin);
				// bugCoinsActives grows as slots are visited in order. A slot past its end gets a
				// new 0 entry, so the list index keeps matching slotNumber - 1.
				if (UberManager.bugCoinsActives.Count > rowIndex * 5 + i - 1)
				{
					// Active items become more opaque (0.7 rather than 0.4). Active gems and coins
					// swap to their active materials.
					if (UberManager.bugCoinsActives[rowIndex * 5 + i - 1] == 1)
					{
						if (isItem)
						{
							coinScript.SetSpriteAlpha(0.7f);
						}
						else if (isGem)
						{
							coinScript.ChangeMtl(bugGemActiveMtl);
						}
						else
						{
							coinScript.ChangeMtl(bugCoinActiveMtl);
						}
						coinScript.activated = true;
						coinScript.CheckGlow();
					}
					else
					{
						if (isItem)
						{
							coinScript.SetSpriteAlpha(0.4f);
						}
						else if (isGem)
						{
							coinScript.ChangeMtl(bugGemMtl);
						}
						else
						{
							coinScript.ChangeMtl(bugCoinMtl);
						}
						coinScript.activated = false;
						coinScript.CheckGlow();
					}
				}
				else
				{
					UberManager.bugCoinsActives.Add(0);
					if (isItem)
					{
						coinScript.SetSpriteAlpha(0.4f);
					}
					else if (isGem)
					{
						coinScript.ChangeMtl(bugGemMtl);
					}
					else
					{
						coinScript.ChangeMtl(bugCoinMtl);
					}
					coinScript.activated = false;
					coinScript.CheckGlow();
				}
				// Pushes bugsLimitBottom down to the lowest coin spawned so far; it is never moved
				// up here.
				if (!(bugsLimitBottom.position.y <= spawnPos.y))
				{
					Vector3 limitPos = bugsLimitBottom.position;
					limitPos.y = spawnPos.y;
					bugsLimitBottom.position = limitPos;
				}
				// The grid place is stored as (row, column).
				coinScript.myPlaceInGrid = new Vector2(rowIndex, columnIndex);
				coinScript.visibilator.CheckVisibility();
				columnIndex++;
			}
		}
		((UIScrollView)bugScrollView.GetComponent(typeof(UIScrollView))).UpdateScrollbars(true);
		// Sets the alpha on the four shared materials: 0.25 for inactive coin and gem, 0.6 for the
		// active ones.
		Color coinMtlColor = bugCoinMtl.color;
		coinMtlColor.a = 0.25f;
		bugCoinMtl.color = coinMtlColor;
		Color gemMtlColor = bugGemMtl.color;
		gemMtlColor.a = 0.25f;
		bugGemMtl.color = gemMtlColor;
		Color activeCoinMtlColor = bugCoinActiveMtl.color;
		activeCoinMtlColor.a = 0.6f;
		bugCoinActiveMtl.color = activeCoinMtlColor;
		Color activeGemMtlColor = bugGemActiveMtl.color;
		activeGemMtlColor.a = 0.6f;
		bugGemActiveMtl.color = activeGemMtlColor;
	}

	/// <summary>
	/// Builds the caught-bug grid over the coins and animates the bugs in one at a time. While it
	/// runs, player control is lowered through the two counters, and both are raised again after
	/// the loop. If the coroutine is stopped before it finishes, the counters stay lowered.
	/// </summary>
	public virtual IEnumerator SetGuiBugs()
	{
		Statics.GUI_Controllable--;
		Statics.canControl--;
		SetGuiCoins();
		float timer = 0.05f;
		float timerWas = 0.05f;
		cancelBugSorting = false;
		// The caught species are indexed first. The tallest column then sets how many rows are
		// built.
		UberManager.IndexCaughtSpecies();
		int largestRow = UberManager.FindLargestColumnSize();
		UberManager.bugsLookAt = guiBugsLookAt;
		columns.Clear();
		int rowIndex = 0;
		int columnIndex = 0;
		float rowOffset = guiPlaygroundSize.x * guiBugRowOffset;
		float guiBugRowWidth = guiPlaygroundSize.x - rowOffset * 2f;
		float quadSizeWorld = guiBugRowWidth / guiBugsInRow;
		Vector3 bugPosition = new Vector3(pgTopLeft.x - quadSizeWorld / 2f, pgTopLeft.y - quadSizeWorld * 1.5f + quadSizeWorld, 0f);
		GameObject thisBugCell = null;
		GameObject thisBugCoin = null;
		GameObject thisBugTransformer = null;
		Vector3 bugRelativePosition = default(Vector3);
		Bug guiBugClass = null;
		// Creates one Column per grid column up front. The loop below still adds a column if
		// caughtColumns has more entries than guiBugsInRow.
		for (columnIndex = 0; columnIndex < guiBugsInRow; columnIndex++)
		{
			if (columns.Count <= columnIndex)
			{
				columns.Add(new Column(columnIndex, new List<GameObject>(), new List<GameObject>()));
			}
		}
		for (rowIndex = 0; rowIndex < largestRow; rowIndex++)
		{
			// After a cancel, the remaining rows are skipped rather than the loop being broken, so
			// the cleanup after the loop still runs.
			if (cancelBugSorting)
			{
				continue;
			}
			bugPosition.x = pgTopLeft.x - quadSizeWorld / 2f;
			bugPosition.y -= quadSizeWorld;
			columnIndex = 0;
			IEnumerator enumerator = UnityRuntimeServices.GetEnumerator(UberManager.caughtColumns);
			while (enumerator.MoveNext())
			{
				object current = enumerator.Current;
				var caughtColumn = current as List<BugSpecies> ?? (List<BugSpecies>)RuntimeServices.Coerce(current, typeof(List<BugSpecies>));
				// Each cell shortens the pause by 0.001, clamped at 0. The first cell waits 0.049
				// and fades at 0.15 / 0.049 ≈ 3.06; after 49 cells the pause is 0.
				timer = timerWas - 0.001f;
				timer = Mathf.Clamp(timer, 0f, 10f);
				timerWas = timer;
				bugPosition.x += quadSizeWorld;
				bugRelativePosition = bugPosition;
				bugRelativePosition.y = bugPosition.y + (guiBugsHolder.position.y - bugsHolderOriginalPos);
				if (columns.Count <= columnIndex)
				{
					columns.Add(new Column(columnIndex, new List<GameObject>(), new List<GameObject>()));
				}
				thisBugCell = (GameObject)Object.Instantiate(bugCell, bugRelativePosition, Quaternion.identity);
				// Reads the coin SetGuiCoins made at this row and column. coinRows must therefore
				// hold at least largestRow rows, each with a coin for every column.
				thisBugCoin = coinRows[rowIndex].bugCoins[columnIndex];
				columns[columnIndex].bugCells.Add(thisBugCell);
				guiBugCells.Add(thisBugCell);
				thisBugCell.name = thisBugCell.name + rowIndex.ToString() + ", " + columnIndex;
				((GUI_BugCell)thisBugCell.GetComponent(typeof(GUI_BugCell))).myCoords = new Vector2(rowIndex, columnIndex);
				((GUI_BugCell)thisBugCell.GetComponent(typeof(GUI_BugCell))).myCoin = thisBugCoin;
				GameObject newGuiBug = null;
				// A cell is made for every row and column, but a bug and transformer only where
				// this species column still has an entry at this row. Empty cells add null to the
				// column's bug list.
				if (caughtColumn.Count > rowIndex)
				{
					thisBugTransformer = (GameObject)Object.Instantiate(bugTransformer, thisBugCell.transform.position, Quaternion.identity);
					newGuiBug = BugsManager.CreateBug(thisBugCell.transform.position, caughtColumn[rowIndex], true);
					UnityRuntimeServices.Update(enumerator, caughtColumn);
				}
				columns[columnIndex].bugs.Add(newGuiBug);
				if ((bool)newGuiBug)
				{
					newGuiBug.transform.localScale = Vector3.one * (quadSizeWorld * guiBugRelativeSize);
				}
				if (!(bugsLimitBottom.position.y <= bugRelativePosition.y))
				{
					Vector3 limitPos = bugsLimitBottom.position;
					limitPos.y = bugRelativePosition.y;
					bugsLimitBottom.position = limitPos;
				}
				if ((bool)newGuiBug)
				{
					newGuiBug.name = newGuiBug.name + rowIndex.ToString() + ", " + columnIndex;
					guiBugs.Add(newGuiBug);
					((SphereCollider)newGuiBug.GetComponent(typeof(SphereCollider))).radius = 0.6f;
					UberManager.SetLayerRecursively(newGuiBug, Layers.GuiBugs.GetHashCode());
					// The nesting is cell, then transformer, then bug. Only cells that received a
					// bug are parented to guiBugsHolder.
					thisBugCell.transform.parent = guiBugsHolder;
					thisBugTransformer.transform.parent = thisBugCell.transform;
					newGuiBug.transform.parent = thisBugTransformer.transform;
					((GUI_BugCell)thisBugCell.GetComponent(typeof(GUI_BugCell))).myBug = newGuiBug;
					guiBugClass = (Bug)newGuiBug.GetComponent(typeof(Bug));
					guiBugClass.myPlaceInGrid = new Vector2(rowIndex, columnIndex);
					// Writes the species' grid row and column back into the caught list, so the
					// data matches the bug's myPlaceInGrid.
					caughtColumn[rowIndex].row = rowIndex;
					UnityRuntimeServices.Update(enumerator, caughtColumn);
					caughtColumn[rowIndex].column = columnIndex;
					UnityRuntimeServices.Update(enumerator, caughtColumn);
					guiBugClass.myTransformer = thisBugTransformer.transform;
					guiBugClass.WingsVisible(false);
					guiBugClass.ConnectActivate(false);
					guiBugClass.SetParticles(0.2f);
					guiBugClass.SetAsGuiBug();
					((GUI_BugTransformer)thisBugTransformer.GetComponent(typeof(GUI_BugTransformer))).myBug = newGuiBug;
					((GUI_BugTransformer)thisBugTransformer.GetComponent(typeof(GUI_BugTransformer))).visibilator.CheckVisibility();
					GUI_BugCoin thisCoinScript = (GUI_BugCoin)thisBugCoin.GetComponent(typeof(GUI_BugCoin));
					thisCoinScript.activated = true;
					thisCoinScript.CheckGlow();
					StartCoroutine(guiBugClass.Fade(1, 0.15f / timer, false));
					// This is the same slot index SetGuiCoins used: row 1, column 2 gives 7. A
					// cell with a bug always marks its coin active.
					UberManager.bugCoinsActives[rowIndex * 5 + columnIndex + 1 - 1] = 1;
					// itemTypeIndex -1 is a plain coin and -2 a gem. Any other value is an item,
					// which is brightened and freed.
					if (thisCoinScript.itemTypeIndex == -1)
					{
						thisCoinScript.ChangeMtl(bugCoinActiveMtl);
					}
					else if (thisCoinScript.itemTypeIndex == -2)
					{
						thisCoinScript.ChangeMtl(bugGemActiveMtl);
					}
					else
					{
						thisCoinScript.SetSpriteAlpha(0.7f);
						((GUI_BugCoin)thisCoinScript.GetComponent(typeof(GUI_BugCoin))).Free(false);
					}
					thisCoinScript.activated = true;
					thisCoinScript.CheckGlow();
					// Waits in unscaled time for the current pause, so bugs appear one after
					// another. A cancel or Statics.stopWhiles ends the wait early.
					while (!(timer <= 0f) && !cancelBugSorting && !Statics.stopWhiles)
					{
						timer -= RealTime.deltaTime;
						yield return null;
					}
				}
				columnIndex++;
			}
		}
		ClearUnusedCells(false);
		((UIScrollView)bugScrollView.GetComponent(typeof(UIScrollView))).UpdateScrollbars(true);
		Statics.GUI_Controllable++;
		Statics.canControl++;
		SetActiveCoinRows();
		// Shows the item unlock hint only if the storage tutorial has been seen and the unlock
		// tutorial is not done, and only when an inactive item coin exists.
		if (UberManager.stats[Stat.doneItemUnlockTut.GetHashCode()] == 0f && UberManager.stats[Stat.everSeenStorageTutorial.GetHashCode()] == 1f)
		{
			Vector3 inactiveItemPos = SetItemInactiveTut();
			// SetItemInactiveTut returns x 1000 when no such coin exists, so that case is skipped.
			if (!(inactiveItemPos.x >= 1000f))
			{
				((GUI_Storage)menuContainers[Containers.Storage.GetHashCode()].GetComponent(typeof(GUI_Storage))).ShowItemUnlockTut(inactiveItemPos);
			}
		}
		StartCoroutine(GuiBugsBehaviour());
	}

	/// <summary>
	/// Appends every activated coin to guiBugActiveCoins and to activeCoinRows at its row index. A
	/// new CoinRow is added while the list is shorter than i + 1. Nothing is cleared first.
	/// </summary>
	public virtual void SetActiveCoinRows()
	{
		for (int i = 0; i < coinRows.Count; i++)
		{
			CoinRow coinRow = coinRows[i];
			for (int j = 0; j < guiBugsInRow; j++)
			{
				if (((GUI_BugCoin)coinRow.bugCoins[j].GetComponent(typeof(GUI_BugCoin))).activated)
				{
					if (activeCoinRows.Count <= i)
					{
						activeCoinRows.Add(new CoinRow(i, new List<GameObject>()));
					}
					activeCoinRows[i].bugCoins.Add(coinRow.bugCoins[j]);
					guiBugActiveCoins.Add(coinRow.bugCoins[j]);
				}
			}
		}
	}

	/// <summary>
	/// Scans coins in row-major order and returns the position of the first one that is inactive
	/// and holds an item. Returns (1000, 1000) when none is found.
	/// </summary>
	public virtual Vector3 SetItemInactiveTut()
	{
		Vector3 notFoundPos = new Vector3(1000f, 1000f);
		for (int i = 0; i < coinRows.Count; i++)
		{
			CoinRow coinRow = coinRows[i];
			for (int j = 0; j < guiBugsInRow; j++)
			{
				if (!((GUI_BugCoin)coinRow.bugCoins[j].GetComponent(typeof(GUI_BugCoin))).activated && ((GUI_BugCoin)coinRow.bugCoins[j].GetComponent(typeof(GUI_BugCoin))).itemTypeIndex >= 0)
				{
					return coinRow.bugCoins[j].transform.position;
				}
			}
		}
		return notFoundPos;
	}

	/// <summary>
	/// Lays out the hidden species as a single row running right to left from the playground's
	/// top-right corner. The row is inset by hdRowOffset and the first centre is half a cell
	/// further in. Bugs animate in with a pause that starts at 0.07 and drops by 0.01 per bug,
	/// reaching 0 from the eighth bug on.
	/// </summary>
	public virtual IEnumerator SetHiddenGuiBugs()
	{
		Statics.GUI_Controllable--;
		Statics.canControl--;
		hiddenBugCells.Clear();
		float timer = 0.08f;
		float timerWas = timer;
		float hdRowOffset = guiPlaygroundSize.x * hiddenBugRowOffset;
		float hiddenBugRowWidth = guiPlaygroundSize.x - hdRowOffset * 2f;
		float quadSizeWorld = hiddenBugRowWidth / hiddenBugsInRow;
		Vector3 bugPosition = new Vector3(pgTopRight.x - hdRowOffset + quadSizeWorld / 2f, pgTopRight.y - hdRowOffset - quadSizeWorld / 2f, 0f);
		for (int bugIndex = 0; bugIndex < UberManager.hiddenSpecies.Count; bugIndex++)
		{
			timer = timerWas - 0.01f;
			timer = Mathf.Clamp(timer, 0f, 10f);
			timerWas = timer;
			bugPosition.x -= quadSizeWorld;
			GameObject thisBugCell = (GameObject)Object.Instantiate(bugCell, bugPosition, Quaternion.identity);
			hiddenBugCells.Add(thisBugCell);
			thisBugCell.name = thisBugCell.name + "0, " + bugIndex;
			((GUI_BugCell)thisBugCell.GetComponent(typeof(GUI_BugCell))).myCoords = new Vector2(0f, bugIndex);
			GameObject hiddenBug = null;
			GameObject thisBugTransformer = (GameObject)Object.Instantiate(bugTransformer, thisBugCell.transform.position, Quaternion.identity);
			hiddenBug = BugsManager.CreateBug(thisBugCell.transform.position, UberManager.hiddenSpecies[bugIndex], true);
			if ((bool)hiddenBug)
			{
				hiddenBug.transform.localScale = Vector3.one * (quadSizeWorld * hiddenBugRelativeSize);
			}
			if ((bool)hiddenBug)
			{
				UberManager.hiddenGuiBugs.Add(hiddenBug);
				UberManager.SetLayerRecursively(hiddenBug, Layers.GuiBugs.GetHashCode());
				((SphereCollider)hiddenBug.GetComponent(typeof(SphereCollider))).enabled = false;
				thisBugCell.transform.parent = hiddenBugsHolder;
				thisBugTransformer.transform.parent = thisBugCell.transform;
				hiddenBug.transform.parent = thisBugTransformer.transform;
				((GUI_BugCell)thisBugCell.GetComponent(typeof(GUI_BugCell))).myBug = hiddenBug;
				Bug hiddenBugClass = (Bug)hiddenBug.GetComponent(typeof(Bug));
				hiddenBugClass.myTransformer = thisBugTransformer.transform;
				hiddenBugClass.WingsVisible(false);
				hiddenBugClass.ConnectActivate(false);
				hiddenBugClass.SetAsGuiBug();
				hiddenBugClass.GuiIndicatorBug(true);
				((GUI_BugTransformer)thisBugTransformer.GetComponent(typeof(GUI_BugTransformer))).myBug = hiddenBug;
				((GUI_BugTransformer)thisBugTransformer.GetComponent(typeof(GUI_BugTransformer))).visibilator.doVisibility = false;
				// The fade rate grows as the pause shrinks: the first bug fades at 0.64 / 0.07 ≈
				// 9.1.
				StartCoroutine(hiddenBugClass.Fade(1, 0.64f / timer, false));
				while (!(timer <= 0f) && !cancelBugSorting && !Statics.stopWhiles)
				{
					timer -= RealTime.deltaTime;
					yield return null;
				}
			}
		}
		ClearUnusedCells(true);
		Statics.GUI_Controllable++;
		Statics.canControl++;
		// The first time the hidden row is built, before the scripted tutorial has been seen, that
		// tutorial starts and its label is shown.
		if (UberManager.stats[Stat.everSeenScriptedTutorial.GetHashCode()] == 0f)
		{
			StartCoroutine(((TutorialManager)GameObject.Find("__Gameplay").GetComponent(typeof(TutorialManager))).BeginScriptedTutorial());
			tutorialLbl.SetActive(true);
		}
	}

	/// <summary>
	/// Walks up from the bug through its transformer to its cell, then copies that whole cell under
	/// hiddenBugsHolder. The source's local scale and position are set on the copy, and the cloned
	/// cell is returned, not the bug.
	/// </summary>
	public virtual GameObject CloneHiddenGuiBug(GameObject bugToClone)
	{
		GameObject sourceCell = bugToClone.transform.parent.parent.gameObject;
		GameObject clonedCell = NGUITools.AddChild(hiddenBugsHolder.gameObject, sourceCell);
		clonedCell.transform.localScale = sourceCell.transform.localScale;
		clonedCell.transform.localPosition = sourceCell.transform.localPosition;
		return clonedCell;
	}

	/// <summary>
	/// Destroying each cell also removes its transformer and bug children. Entries that were
	/// already destroyed test false and are skipped. Both lists are emptied afterwards.
	/// </summary>
	public virtual void DeleteHiddenGuiBugs()
	{
		int count = hiddenBugCells.Count;
		for (int i = 0; i < count; i++)
		{
			GameObject hiddenBugCell = hiddenBugCells[i];
			if ((bool)hiddenBugCell)
			{
				Object.Destroy(hiddenBugCell);
			}
		}
		UberManager.hiddenGuiBugs.Clear();
		hiddenBugCells.Clear();
	}

	/// <summary>
	/// Gathers the grid place of every shown bug and collects them all in one CollectBugs call.
	/// Nothing happens when no bugs are shown.
	/// </summary>
	public virtual void SimulateClearStorage()
	{
		var placesInGrid = new List<Vector2>();
		if (guiBugs.Count > 0)
		{
			IEnumerator enumerator = UnityRuntimeServices.GetEnumerator(guiBugs);
			while (enumerator.MoveNext())
			{
				object current = enumerator.Current;
				var guiBug = current as GameObject ?? (GameObject)RuntimeServices.Coerce(current, typeof(GameObject));
				placesInGrid.Add(((Bug)guiBug.GetComponent(typeof(Bug))).myPlaceInGrid);
				UnityRuntimeServices.Update(enumerator, guiBug);
			}
			CollectBugs(placesInGrid);
		}
	}

	/// <summary>
	/// Takes this bomb off the pending list, then sorts every uncollected bug within the radius.
	/// Ordinary bugs, and the bomb itself, are collected now. Other bombs are scheduled once each
	/// and marked with Scheduled().
	/// </summary>
	public virtual void StorageBombExplode(GameObject bugBomb, int radius)
	{
		if (scheduledBombs.Contains(bugBomb))
		{
			scheduledBombs.Remove(bugBomb);
		}
		var placesToCollect = new List<Vector2>();
		List<GameObject> neighbours = GetNeighbours(((Bug)bugBomb.GetComponent(typeof(Bug))).myPlaceInGrid, radius);
		IEnumerator enumerator = UnityRuntimeServices.GetEnumerator(neighbours);
		while (enumerator.MoveNext())
		{
			object current = enumerator.Current;
			var neighbour = current as GameObject ?? (GameObject)RuntimeServices.Coerce(current, typeof(GameObject));
			if (!((Bug)neighbour.GetComponent(typeof(Bug))).collected)
			{
				// A neighbour is collected at once when it has none of the three bomb tags, or
				// when it is this bomb.
				if ((neighbour.tag != "Bomb" && neighbour.tag != "BigBomb" && neighbour.tag != "LineBomb") || !(neighbour != bugBomb))
				{
					placesToCollect.Add(((Bug)neighbour.GetComponent(typeof(Bug))).myPlaceInGrid);
					UnityRuntimeServices.Update(enumerator, neighbour);
				}
				else if (!scheduledBombs.Contains(neighbour))
				{
					scheduledBombs.Add(neighbour);
					UnityRuntimeServices.Update(enumerator, neighbour);
					((Bug)neighbour.GetComponent(typeof(Bug))).Scheduled();
					UnityRuntimeServices.Update(enumerator, neighbour);
				}
			}
		}
		if (placesToCollect.Count > 0)
		{
			CollectBugs(placesToCollect);
		}
		// Any bombs still pending are set off by StorageBombsExplode, which lets one explosion
		// chain into the next.
		if (scheduledBombs.Count > 0)
		{
			StartCoroutine(StorageBombsExplode());
		}
	}
}
