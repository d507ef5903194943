using System;
using UnityEngine;

/// <summary>
/// The game's joint to the WeChat plug-in (WCOMPlugin), on "ChinaShare". ShareAd shares the game's
/// link; SetPath keeps the photoshoot picture that ShareScshot then shares. A share goes to the
/// WeChat timeline where WeChat supports it, else to a chat. The plug-in's answer, through
/// WCOMCallback as "&lt;method&gt; true|false", goes back to GUI_Control as DidShareToWeChat or
/// FailedShareToWeChat.
/// </summary>
[Serializable]
public class ChinaShare : MonoBehaviour
{
	public string appId = "YOUR_WECHAT_APP_ID";
	public string gameUrl = "YOUR_GAME_PAGE_URL";
	public string linkTitle = string.Empty;
	public string linkDescription = string.Empty;
	string photoPath;

	public virtual void OnEnable()
	{
		WCOMCallback.OnShare += Shared;
	}

	public virtual void OnDisable()
	{
		WCOMCallback.OnShare -= Shared;
	}

	/// <summary>
	/// GUI_Control learns whether WeChat is installed; without it a share shows the "no WeChat"
	/// screen instead.
	/// </summary>
	public virtual void Start()
	{
		WCOMPlugin.Initialize(appId);
		GameObject.Find("UI Root").SendMessage("SetWechatAppExistBool", WCOMPlugin.WeChatExist());
	}

	public virtual void ShareAd()
	{
		WCOMPlugin.SendLink(gameUrl, linkTitle, linkDescription, string.Empty, WCOMPlugin.isTimelineSupported());
	}

	public virtual void SetPath(string imagePath)
	{
		photoPath = imagePath;
	}

	public virtual void ShareScshot()
	{
		WCOMPlugin.SendImage(photoPath, WCOMPlugin.isTimelineSupported());
	}

	void Shared(string message)
	{
		GameObject.Find("UI Root").SendMessage(message.EndsWith(" true") ? "DidShareToWeChat" : "FailedShareToWeChat");
	}
}
