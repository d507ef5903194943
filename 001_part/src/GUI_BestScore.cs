using System;
using UnityEngine;

/// <summary>
/// The best score on the finish screen. A monster's best score is its fastest round that caught
/// every hidden bug, in seconds of play as the clock shows them (stat monster_N_bScore, 0 while
/// there is none).
/// </summary>
[Serializable]
public class GUI_BestScore : MonoBehaviour
{
	public UILabel bestLabel;
	public GameObject newBestSign;

	public virtual void CheckBestScore()
	{
		int stat = (int)Stat.monster_1_bScore + UberManager.loadedMonster - 1;
		float time = Mathf.Clamp(Statics.secondsPlayed, 0f, 999f);
		bool caughtAll = UberManager.hiddenSpecies.Count > 0 && UberManager.caughtInPlaythrough.Count >= UberManager.hiddenSpecies.Count;
		bool newBest = caughtAll && (UberManager.stats[stat] == 0 || time < UberManager.stats[stat]);
		if (newBest)
		{
			UberManager.stats[stat] = time;
			UberManager.SaveStats();
		}
		newBestSign.SetActive(newBest);
		bestLabel.text = UberManager.stats[stat] > 0 ? UberManager.stats[stat].ToString("###.0") : "-";
	}
}
