using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A limb (arm, tongue, ...) that a vertical swipe raises by scrubbing myAnimation on the
/// monster. Raised past MonsterController.animNodeBeginSearch it switches to behaviourName, turns
/// the eyes to myTargetEye and uncovers myHidingPlaces.
/// </summary>
[Serializable]
public class AnimatedNode : MonoBehaviour
{
	public string actionName = string.Empty;
	public string behaviourName = string.Empty;
	public AnimationClip myAnimation;
	public List<GameObject> myHidingPlaces = new List<GameObject>();
	public Transform myTargetEye;
	public Transform myTargetHead;
}
