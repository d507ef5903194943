/*
 * When enabled outside initialization, shows a gems-received label with UberManager.wechatAward
 * put in place of "#" if GUI_Control.wcInstalled is set. Otherwise it shows a no-WeChat-app
 * message.
 */
using UnityEngine;

[System.Serializable]
public class GUI_WechatGemsContainer : MonoBehaviour  {
	
	public GUI_Label myGemsLabel;
	
	void OnEnable () {
		if(!UberManager.initialization) {
			if(GUI_Control.wcInstalled) {
				(myGemsLabel.GetComponent(typeof(GUI_Label)) as GUI_Label).label = LabelText.GotGems;
				(myGemsLabel.GetComponent(typeof(GUI_Label)) as GUI_Label).SetText();
				StartCoroutine(myGemsLabel.Replace("#", UberManager.wechatAward.ToString(), false));
			} else {
				(myGemsLabel.GetComponent(typeof(GUI_Label)) as GUI_Label).label = LabelText.NoWeChatApp;
				(myGemsLabel.GetComponent(typeof(GUI_Label)) as GUI_Label).SetText();
			}
		}
	}
}
