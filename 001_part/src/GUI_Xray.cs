/*
 * Shows one x-ray marker per used hiding place, each following the bug that place holds.
 * ShowXrayBugs uses list entry 0 as the template and clones it for each further place.
 * HideXrayBugs destroys the clones and keeps entry 0 for the next call.
 */
using UnityEngine;
using System.Collections.Generic;

[System.Serializable]
public class GUI_Xray : MonoBehaviour  {
	
	public List<GameObject> xRayBugs = new List<GameObject>();
	
	void  Start (){
	}
	
	public void  ShowXrayBugs ( List<GameObject> usedHidingPlaces  ){
		gameObject.SetActive(true);
		
		// With no hiding places, the template is hidden but the container itself stays active.
		if(usedHidingPlaces.Count > 0) {
			xRayBugs[0].SetActive(true);
			(xRayBugs[0].GetComponent(typeof(GUI_XrayBug)) as GUI_XrayBug).myBug = (usedHidingPlaces[0].GetComponent(typeof(HidingPlace)) as HidingPlace).myBug.transform;
		}
		else xRayBugs[0].SetActive(false);
		
		for(int i = 1; i < usedHidingPlaces.Count; i++) {
			GameObject newXray = NGUITools.AddChild(gameObject, xRayBugs[0]);
			(newXray.GetComponent(typeof(GUI_XrayBug)) as GUI_XrayBug).myBug = 
				(usedHidingPlaces[i].GetComponent(typeof(HidingPlace)) as HidingPlace).myBug.transform;
			xRayBugs.Add(newXray);
		}
	}
	
	public void  HideXrayBugs (){
		int xrayCount = xRayBugs.Count;
		// Iterates backwards, so RemoveAt never shifts an entry not yet visited; index 0 is never
		// removed.
		for(int i = xrayCount-1; i >= 1; i--) {
			GameObject xrayClone = xRayBugs[i];
			xRayBugs.RemoveAt(i);
			Destroy(xrayClone);
		}
		gameObject.SetActive(false);
	}
}
