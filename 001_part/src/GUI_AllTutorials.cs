using System;
using UnityEngine;

/// <summary>
/// The in-game hints on "Panel_Tutorial": one hint object per view, of which at most one shows.
/// currentTut is the hint showing (null for none) and previousTut the one shown before it.
/// </summary>
[Serializable]
public class GUI_AllTutorials : MonoBehaviour
{
	public GameObject tutMain;
	public GameObject tutMouth;
	public GameObject tutHead;
	public GameObject tutFootL;
	public GameObject tutFootR;
	public GameObject tutBug;
	public GameObject tutScriptedArm;
	public GameObject tutScriptedHead;
	public GameObject tutScriptedPolyps;
	/// <summary>
	/// One hint per eye of the monster, chosen by SwitchTutEye.
	/// </summary>
	public GameObject[] tutEyes = new GameObject[0];
	[NonSerialized]
	public GameObject currentTut;
	[NonSerialized]
	public GameObject previousTut;

	// The main view's hint is the one showing at first.
	public virtual void Awake()
	{
		DeactivateAll();
		SwitchTut(tutMain);
	}

	public virtual void DeactivateAll()
	{
		foreach (GameObject tut in new GameObject[] { tutMain, tutMouth, tutHead, tutFootL, tutFootR, tutBug, tutScriptedArm, tutScriptedHead, tutScriptedPolyps })
			if (tut) tut.SetActive(false);
		foreach (GameObject tut in tutEyes)
			if (tut) tut.SetActive(false);
	}

	public virtual void SwitchTut(GameObject toTut)
	{
		previousTut = currentTut;
		if (currentTut) currentTut.SetActive(false);
		currentTut = toTut;
		if (toTut) toTut.SetActive(true);
	}

	public virtual void SwitchTutEye(int eyeIndex)
	{
		if (eyeIndex >= 0 && eyeIndex < tutEyes.Length)
			SwitchTut(tutEyes[eyeIndex]);
	}
}
