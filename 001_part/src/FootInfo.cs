/*
 * Stores per-foot references with no behavior of its own: a side name, a static camera target, and
 * collider and hiding-place lists.
 */
using System.Collections.Generic;
using Boo.Lang.Runtime;
using UnityEngine;

[System.Serializable]
public class FootInfo : MonoBehaviour
{
	public FootInfo()
	{
		myColliders = new List<Transform>();
		myHidingPlaces = new List<GameObject>();
	}
	
	public  void  Start()
	{
	}
	
	public  void  Update()
	{
	}
	
	public  void  Main()
	{
	}
	
	public Transform myCamStaticTarget;
	
	public List<Transform> myColliders;
	
	public List<GameObject> myHidingPlaces;
	
	public string side;
}
