using System;
using UnityEngine;

/// <summary>
/// A spot on the monster where HideAndSeek.SetBugs can hide a bug; myBug is the bug hidden here,
/// null when the spot is empty or its bug has been caught.
/// </summary>
[Serializable]
public class HidingPlace : MonoBehaviour
{
	public GameObject myBug;
}
