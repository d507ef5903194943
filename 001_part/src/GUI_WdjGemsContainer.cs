/*
 * When enabled outside initialization, shows a gems-received label with the wandoujia award put in
 * place of "#", or a no-connection message if internetConnection is false.
 */
using UnityEngine;

[System.Serializable]
public class GUI_WdjGemsContainer : MonoBehaviour  {
	
	public GUI_Label myGemsLabel;
	
	public bool internetConnection = false;
	
	void OnEnable () {
		if(!UberManager.initialization) {
			if(internetConnection) {
				myGemsLabel.label = LabelText.GotGems;
				myGemsLabel.SetText();
				StartCoroutine(myGemsLabel.Replace("#", UberManager.wandoujiaAward.ToString(), false));
			} else {
				myGemsLabel.label = LabelText.NoInternetConnection;
				myGemsLabel.SetText();
			}
		}
	}
}
