using System;
using System.Collections;
using UnityEngine;

/// <summary>
/// Shows the coins a storage collection is worth, "+70" for 7 bugs, for one second of real time.
/// </summary>
[Serializable]
public class GUI_CoinGainEffect : MonoBehaviour
{
	public UILabel coinsLabel;
	int shows;

	/// <summary>
	/// A collection that comes while the last one still shows replaces it and gets its own full
	/// second.
	/// </summary>
	public virtual IEnumerator DisplayCoinGain(int bugsCollected, int coinsGained)
	{
		int thisShow = ++shows;
		coinsLabel.text = "+" + coinsGained;
		gameObject.SetActive(true);
		float timer = 1;
		while (timer > 0)
		{
			timer -= RealTime.deltaTime;
			yield return null;
		}
		if (thisShow == shows)
			gameObject.SetActive(false);
	}
}
