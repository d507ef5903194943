using System;
using UnityEngine;

/// <summary>
/// One cell of the storage grid or of the hidden-bug row: the bug it holds, the coin under it and
/// its grid coordinates (x the row, y the column).
/// </summary>
[Serializable]
public class GUI_BugCell : MonoBehaviour
{
	public GameObject myBug;
	public GameObject myCoin;
	public Vector2 myCoords;
}
