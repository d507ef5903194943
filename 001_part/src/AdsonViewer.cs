using System;
using UnityEngine;

/// <summary>
/// The game's joint to the ads plug-in (WOMPlugin), on "AdManager": it shows the ads GUI_Control
/// asks for. Interstitials open through WOMPlugin. The plug-in has no video for reward, so
/// CheckAvailability finds none and ShowV4VAd answers at once as the ad service does without a
/// video, with FinishedVideoReward, which brings back the music ShowVideoForReward stopped.
/// </summary>
[Serializable]
public class AdsonViewer : MonoBehaviour
{
	/// <summary>
	/// Whether a video for reward can be shown; the gem store's buttons rebuild when it changes.
	/// </summary>
	public static bool adson;

	public virtual void TryInterstitial()
	{
		WOMPlugin.OpenInsterstitial();
	}

	public virtual void ShowInterstitial()
	{
		WOMPlugin.OpenInsterstitial();
	}

	public virtual void CheckAvailability()
	{
		adson = false;
	}

	public virtual void ShowV4VAd()
	{
		GameObject.Find("UI Root").SendMessage("FinishedVideoReward");
	}
}
