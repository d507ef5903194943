using System;
using UnityEngine;

/// <summary>
/// Sits on a collider that stands for a bug; a tap on it during a bug hunt is taken as a tap on
/// myBug.
/// </summary>
[Serializable]
public class BugCollider : MonoBehaviour
{
	public GameObject myBug;
}
