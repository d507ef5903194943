using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The round itself, on "__Gameplay": hides the round's bugs on the monster, catches them when
/// their hiding place is tapped, and ends the round when the last one is caught or the clock
/// passes the red limit.
/// </summary>
[Serializable]
public class HideAndSeek : MonoBehaviour
{
	public GameObject storageIcon;
	// The places the raised limb uncovers (its AnimatedNode.myHidingPlaces).
	public List<GameObject> activeAnimPlaces = new List<GameObject>();
	// The places of the eyes shown on this monster, listed by MonsterController.SetMonsterEyeStates.
	public List<GameObject> eyeHidingPlaces = new List<GameObject>();
	// The places that still hide a bug, for the x-ray view.
	public List<GameObject> usedHidingPlaces = new List<GameObject>();
	// One entry per UberManager.hiddenSpecies entry, same order; null once caught or when no place was left.
	public List<GameObject> hiddenBugs = new List<GameObject>();
	public float bugFlySpeed = 1.5f;
	public int bugsPerRound = 10;
	private List<GameObject> animPlaces = new List<GameObject>();
	private bool roundOver = true;

	/// <summary>
	/// Picks the round's bugs (UberManager.hiddenSpecies) and hides each in a free hiding place of
	/// the monster, at random. In the scripted-tutorial round the first bug goes under an arm and
	/// the second among the head's places.
	/// </summary>
	public virtual void SetBugs()
	{
		MonsterController monsterController = (MonsterController)GameObject.Find("__MonsterController").GetComponent(typeof(MonsterController));
		TutorialManager tutorialManager = (TutorialManager)GetComponent(typeof(TutorialManager));
		List<GameObject> places = new List<GameObject>();
		List<GameObject> eyePlaces = new List<GameObject>();
		List<GameObject> armPlaces = new List<GameObject>();
		animPlaces.Clear();
		foreach (AnimatedNode aNode in monsterController.monster.GetComponentsInChildren<AnimatedNode>())
		{
			animPlaces.AddRange(aNode.myHidingPlaces);
			if (aNode.actionName == "ArmL" || aNode.actionName == "ArmR")
				armPlaces.AddRange(aNode.myHidingPlaces);
		}
		foreach (Eye eye in monsterController.eyeScripts)
			eyePlaces.AddRange(eye.myHidingPlaces);
		foreach (HidingPlace place in monsterController.monster.GetComponentsInChildren<HidingPlace>())
		{
			place.myBug = null;
			if (!eyePlaces.Contains(place.gameObject) || eyeHidingPlaces.Contains(place.gameObject))
				places.Add(place.gameObject);
		}
		usedHidingPlaces.Clear();
		hiddenBugs.Clear();
		activeAnimPlaces = new List<GameObject>();
		// The round's bugs are of the five colours (types 1 to 5), as many as there are places for.
		UberManager.hiddenSpecies.Clear();
		for (int i = 0; i < bugsPerRound && i < places.Count; i++)
			UberManager.hiddenSpecies.Add(new BugSpecies(UnityEngine.Random.Range(1, 6), 0, 0, 0, false));
		bool scripted = UberManager.stats[(int)Stat.everSeenScriptedTutorial] == 0;
		for (int i = 0; i < UberManager.hiddenSpecies.Count; i++)
		{
			GameObject place = null;
			if (scripted && i < 2)
				place = places.Find(candidate => i == 0 ? armPlaces.Contains(candidate) : !eyePlaces.Contains(candidate) && !animPlaces.Contains(candidate) && Under(candidate.transform, monsterController.head));
			if (!place)
				place = places[UnityEngine.Random.Range(0, places.Count)];
			GameObject bug = BugsManager.CreateBug(place.transform.position, UberManager.hiddenSpecies[i], false);
			hiddenBugs.Add(bug);
			if (!bug)
				continue;
			places.Remove(place);
			bug.transform.parent = place.transform;
			((HidingPlace)place.GetComponent(typeof(HidingPlace))).myBug = bug;
			usedHidingPlaces.Add(place);
			if (scripted && i == 0)
				tutorialManager.armTutBug = bug;
			else if (scripted && i == 1)
				tutorialManager.headTutBug = bug;
		}
		if (scripted)
			UberManager.stats[(int)Stat.placedTutorialBugs] = 1;
		// Until the scripted tutorial's head bug is caught, a tap off the polyps does not leave the head view.
		Statics.canExitPolyps = scripted ? 1 : 0;
		roundOver = false;
	}

	// The play level's own start: the menus set the loaded monster up (GUI_Control.MonsterReady).
	public virtual void Start()
	{
		GuiControl().StartCoroutine(GuiControl().MonsterReady());
	}

	private static bool Under(Transform child, Transform root)
	{
		for (Transform ancestor = child; ancestor; ancestor = ancestor.parent)
			if (ancestor == root)
				return true;
		return false;
	}

	public virtual void Update()
	{
		// Time runs out when the clock passes the red limit; the scripted tutorial round has no limit.
		if (!roundOver && !Statics.scriptedTutorialActive && Statics.redLimit > 0 && Statics.secondsPlayed > Statics.redLimit)
			StartCoroutine(EndRound());
	}

	/// <summary>
	/// A tap on a hiding place (through MonsterController.Clicked) or on a hidden bug (through
	/// InputController during a bug hunt) catches the bug. A place under a limb can only be
	/// reached while that limb is raised past its search point.
	/// </summary>
	public virtual void BugTapped(GameObject tapped)
	{
		HidingPlace tappedPlace = (HidingPlace)tapped.GetComponent(typeof(HidingPlace));
		GameObject bugObj = tappedPlace ? tappedPlace.myBug : tapped;
		int index = bugObj ? hiddenBugs.IndexOf(bugObj) : -1;
		if (index < 0 || roundOver)
			return;
		GameObject place = bugObj.transform.parent ? bugObj.transform.parent.gameObject : null;
		if (animPlaces.Contains(place) && !(Statics.animNodeSearch && activeAnimPlaces != null && activeAnimPlaces.Contains(place)))
			return;
		hiddenBugs[index] = null;
		usedHidingPlaces.Remove(place);
		if (place)
			((HidingPlace)place.GetComponent(typeof(HidingPlace))).myBug = null;
		Bug bug = (Bug)bugObj.GetComponent(typeof(Bug));
		bug.isVisible = true;
		UberManager.caughtInPlaythrough.Add(bug.mySpeciesDef);
		UberManager.caughtInPlaythroughNo = UberManager.caughtInPlaythrough.Count;
		GuiControl().UpdateStorageLabels();
		MarkGuiBug(index, GUI_Control.bugCaughtMtl);
		SoundManager.PlaySFX(SoundManager.Load("BugSqeak"), 1f, UnityEngine.Random.Range(0.9f, 1.1f));
		TutorialManager tutorialManager = (TutorialManager)GetComponent(typeof(TutorialManager));
		bool armTutBug = bugObj == tutorialManager.armTutBug;
		if (Statics.scriptedTutorialActive && armTutBug)
			Statics.foundArmpitTutBug = true;
		else if (Statics.scriptedTutorialActive && bugObj == tutorialManager.headTutBug)
		{
			Statics.foundHeadTutBug = true;
			Statics.canExitPolyps = 0;
		}
		StartCoroutine(FlyToStorage(bugObj, armTutBug));
		if (!hiddenBugs.Exists(hiddenBug => hiddenBug != null))
			StartCoroutine(EndRound());
	}

	/// <summary>
	/// The caught bug flies to the in-game storage icon, mapped from the GUI into the world
	/// each frame, and is gone when it lands; the armpit tutorial bug counts as hunted then.
	/// </summary>
	private IEnumerator FlyToStorage(GameObject bugObj, bool armTutBug)
	{
		((Bug)bugObj.GetComponent(typeof(Bug))).WingsVisible(true);
		bugObj.transform.parent = null;
		Vector3 fromPos = bugObj.transform.position;
		Vector3 fromScale = bugObj.transform.localScale;
		for (float lerp = 0f; lerp < 1f && bugObj; lerp += Time.deltaTime * bugFlySpeed)
		{
			Vector3 toPos = storageIcon ? GUI_Control.NguiToWorld(storageIcon.transform.position, 1.6f) : fromPos;
			bugObj.transform.position = Vector3.Lerp(fromPos, toPos, lerp);
			bugObj.transform.localScale = fromScale * (1f - lerp * 0.7f);
			yield return null;
		}
		if (bugObj)
			Destroy(bugObj);
		if (storageIcon && storageIcon.activeInHierarchy)
			GuiControl().ShakeStorage();
		if (armTutBug)
			Statics.huntedArmpitTutBug = true;
	}

	/// <summary>
	/// Marks the uncaught bugs of the hidden row as escaped, lets the last catch land, then
	/// hands over to GUI_Control's finish.
	/// </summary>
	private IEnumerator EndRound()
	{
		roundOver = true;
		for (int i = 0; i < hiddenBugs.Count; i++)
			if (hiddenBugs[i])
				MarkGuiBug(i, GUI_Control.bugEscapedMtl);
		yield return new WaitForSeconds(1f);
		GUI_Control guiControl = GuiControl();
		guiControl.StartCoroutine(guiControl.FinishPlay(UberManager.caughtInPlaythrough));
	}

	/// <summary>
	/// Gives the index-th bug of the hidden row (GUI_Control.SetHiddenGuiBugs) its indicator material.
	/// </summary>
	private void MarkGuiBug(int index, Material indicatorMtl)
	{
		if (index >= UberManager.hiddenGuiBugs.Count || !UberManager.hiddenGuiBugs[index] || !indicatorMtl)
			return;
		Bug guiBug = (Bug)UberManager.hiddenGuiBugs[index].GetComponent(typeof(Bug));
		if (guiBug.indicator)
			guiBug.indicator.renderer.material = indicatorMtl;
	}

	private GUI_Control GuiControl()
	{
		return (GUI_Control)GameObject.Find("UI Root").GetComponent(typeof(GUI_Control));
	}
}
