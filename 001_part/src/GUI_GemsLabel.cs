/*
 * Writes the player's gem total from UberManager.stats to its UILabel on both enable and disable,
 * skipping the write while the stats list is too short to hold the gems entry.
 */
using System;
using UnityEngine;

[Serializable]
public class GUI_GemsLabel : MonoBehaviour
{
	public void OnEnable()
	{
		if((UberManager.stats.Count) > ((int) Stat.gems))
		{
			((UILabel) gameObject.GetComponent(typeof(UILabel))).text = UberManager.stats[((int) Stat.gems)].ToString("### ### ##0");
		}
	}
	
	public void OnDisable()
	{
		if((UberManager.stats.Count) > ((int) Stat.gems))
		{
			((UILabel) gameObject.GetComponent(typeof(UILabel))).text = UberManager.stats[((int) Stat.gems)].ToString("### ### ##0");
		}
	}
	
	public void Main(){}
}
