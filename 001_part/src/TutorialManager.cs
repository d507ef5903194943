using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The in-game hints, on "__Gameplay". The GUI_TutorialCircle markers register themselves here
/// and follow the *CircleParent spots on the monster, which are found by the names "Tut_Mouth",
/// "Tut_Head", ... (see Awake). It also runs the scripted first-round tutorial.
/// </summary>
[Serializable]
public class TutorialManager : MonoBehaviour
{
	public Transform mouthCircleParent;
	public Transform headCircleParent;
	public Transform bellyCircleParent;
	public Transform armLCircleParent;
	public Transform armRCircleParent;
	public Transform eyeLCircleParent;
	public Transform eyeRCircleParent;
	public Transform footLCircleParent;
	public Transform footRCircleParent;
	public Transform toeLCircleParent;
	public Transform toeRCircleParent;
	public Transform fatLCircleParent;
	public Transform fatRCircleParent;
	public Transform polypRCircleParent;
	public Transform polypCCircleParent;
	public GameObject inputBlocker;

	public GameObject mouthCircle;
	public GameObject headCircle;
	public GameObject bellyCircle;
	public GameObject armLCircle;
	public GameObject armRCircle;
	public GameObject eyeLCircle;
	public GameObject eyeRCircle;
	public GameObject footLCircle;
	public GameObject footRCircle;
	public GameObject toeLCircle;
	public GameObject toeRCircle;
	public GameObject fatLCircle;
	public GameObject fatRCircle;
	public GameObject polypRCircle;
	public GameObject polypCCircle;
	public GameObject tongueIcon;
	public GameObject trunkIcon;
	public GameObject mouthStretchIcon;
	public GameObject mouthCloseIcon;
	public GameObject trunkFootLIcon;
	public GameObject trunkFootRIcon;
	public GameObject headRotIcon;
	public GameObject polypIcon;
	public GameObject eyeLStretchIcon;
	public GameObject eyeRStretchIcon;

	// The scripted tutorial's bugs, placed by HideAndSeek.SetBugs.
	public GameObject armTutBug;
	public GameObject headTutBug;
	public float bugJumpHeight = 0.3f;
	private List<GameObject> doneIcons = new List<GameObject>();

	public virtual void Awake()
	{
		mouthCircleParent = Spot(mouthCircleParent, "Tut_Mouth");
		headCircleParent = Spot(headCircleParent, "Tut_Head");
		bellyCircleParent = Spot(bellyCircleParent, "Tut_Belly");
		armLCircleParent = Spot(armLCircleParent, "Tut_ArmL");
		armRCircleParent = Spot(armRCircleParent, "Tut_ArmR");
		eyeLCircleParent = Spot(eyeLCircleParent, "Tut_EyeL");
		eyeRCircleParent = Spot(eyeRCircleParent, "Tut_EyeR");
		footLCircleParent = Spot(footLCircleParent, "Tut_FootL");
		footRCircleParent = Spot(footRCircleParent, "Tut_FootR");
		toeLCircleParent = Spot(toeLCircleParent, "Tut_ToeL");
		toeRCircleParent = Spot(toeRCircleParent, "Tut_ToeR");
		fatLCircleParent = Spot(fatLCircleParent, "Tut_FatL");
		fatRCircleParent = Spot(fatRCircleParent, "Tut_FatR");
		polypRCircleParent = Spot(polypRCircleParent, "Tut_PolypR");
		polypCCircleParent = Spot(polypCCircleParent, "Tut_PolypC");
		if (!inputBlocker)
			inputBlocker = GameObject.Find("InputBlocker");
	}

	private Transform Spot(Transform current, string spotName)
	{
		if (current)
			return current;
		GameObject spot = GameObject.Find(spotName);
		return spot ? spot.transform : null;
	}

	/// <summary>
	/// The first round walks the player to the bug under the arm, then (SwitchGuiViewToMain, once
	/// it is found) to the one among the head's polyps.
	/// </summary>
	public virtual IEnumerator BeginScriptedTutorial()
	{
		Statics.scriptedTutorialActive = true;
		Statics.foundArmpitTutBug = false;
		Statics.huntedArmpitTutBug = false;
		Statics.foundHeadTutBug = false;
		yield return new WaitForSeconds(0.5f);
		((GUI_Control)GameObject.Find("UI Root").GetComponent(typeof(GUI_Control))).SwitchGuiViewToScriptedTutorial_Arm();
	}

	/// <summary>
	/// The head tutorial bug hops out of its place, the loaded monster's polypBugsJumps hops at a
	/// time, until it is found or the scripted tutorial ends.
	/// </summary>
	public virtual IEnumerator HeadBugJumps()
	{
		if (Statics.bugJumping || !headTutBug)
			yield break;
		Statics.bugJumping = true;
		int hops = UberManager.monster != null ? Mathf.Max(1, UberManager.monster.polypBugsJumps) : 1;
		Vector3 rest = headTutBug.transform.localPosition;
		while (headTutBug && !Statics.foundHeadTutBug && Statics.scriptedTutorialActive)
		{
			for (int hop = 0; hop < hops; hop++)
			{
				for (float lerp = 0f; lerp < 1f && headTutBug && !Statics.foundHeadTutBug; lerp += Time.deltaTime * 3f)
				{
					headTutBug.transform.localPosition = rest + Vector3.up * (4f * lerp * (1f - lerp) * bugJumpHeight);
					yield return null;
				}
				if (!headTutBug || Statics.foundHeadTutBug)
					break;
				headTutBug.transform.localPosition = rest;
			}
			if (!headTutBug || Statics.foundHeadTutBug)
				break;
			yield return new WaitForSeconds(1.5f);
		}
		Statics.bugJumping = false;
	}

	public virtual void DoneArmLTut() { Done(armLCircle); }
	public virtual void DoneArmRTut() { Done(armRCircle); }
	public virtual void DoneTongueTut() { Done(tongueIcon); }
	public virtual void DoneHeadTut() { Done(headCircle); }
	public virtual void DoneFootLTut() { Done(footLCircle); }
	public virtual void DoneFootRTut() { Done(footRCircle); }
	public virtual void DoneTrunkTut() { Done(trunkIcon); }
	public virtual void DoneFootTrunkLTut() { Done(trunkFootLIcon); }
	public virtual void DoneFootTrunkRTut() { Done(trunkFootRIcon); }
	public virtual void DoneHeadRotTut() { Done(headRotIcon); }

	/// <summary>
	/// A hint the player has followed is hidden for the rest of the round.
	/// </summary>
	private void Done(GameObject icon)
	{
		if (!icon || !icon.activeSelf)
			return;
		icon.SetActive(false);
		doneIcons.Add(icon);
	}

	/// <summary>
	/// Shows again the hints hidden this round, so the next round starts with all of them.
	/// </summary>
	public virtual void ResetTutorialIcons()
	{
		foreach (GameObject icon in doneIcons)
			if (icon)
				icon.SetActive(true);
		doneIcons.Clear();
	}
}
