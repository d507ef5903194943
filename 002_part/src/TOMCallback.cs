using UnityEngine;

public class TOMCallback : MonoBehaviour
{
	/// Buy action callback.
	public delegate void BuyAction(string message);
	public static event BuyAction OnBuy;

	/// Buy callback method, invoked by TOM SDK.
	public void Buy(string message)
	{
		// Null when nothing is subscribed; invoking it then would throw.
		if (OnBuy != null)
			OnBuy(message);
	}
}
