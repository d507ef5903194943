using System;
using UnityEngine;

/// <summary>
/// Sits between a GUI bug and its cell, so the bug can be moved and scaled as one.
/// </summary>
[Serializable]
public class GUI_BugTransformer : MonoBehaviour
{
	public GameObject myBug;
	public GUI_Visibilator visibilator;
}
