using UnityEngine;

/// <summary>
/// The coin store screen; leaving it takes down its "got coins" message, as the gem store does
/// with its own.
/// </summary>
[System.Serializable]
public class GUI_CoinStore : MonoBehaviour
{
	public virtual void HideGotCoins()
	{
		GameObject gotCoinsSprite = transform.Find("Panel_CoinStore/Sprt_GotCoins").gameObject;
		GameObject dimmer = transform.Find("Panel_CoinStore/Dimmer").gameObject;
		if(gotCoinsSprite.activeSelf)
		{
			((UIPlayTween) gotCoinsSprite.GetComponent(typeof(UIPlayTween))).Play(false);
			((UIPlayTween) dimmer.GetComponent(typeof(UIPlayTween))).Play(false);
		}
	}
}
