/*
 * Runs the gem store panel. On enable it asks an AdManager object, if present, to check
 * availability; once initialization is over, it shows or hides the in-app info label based on the
 * adsInactive stat. The got-gems popup and the share dialog share one Dimmer. Each Show method
 * sets the popup's TweenScale to grow from 0.1 to full size, activates the popup and the dimmer,
 * then plays both tweens forward. Each Hide plays them in reverse, but only while the popup is
 * active.
 */
using UnityEngine;

[System.Serializable]
public class GUI_GemStore : MonoBehaviour
{
	public Transform	 itemsGrid;
	public GameObject	 itemPrefab;
	public GameObject	 kcShareDialog;
	bool	 populated;
	/// <summary>
	/// Set once the info label's Replace coroutine has started, so later enables skip it; nothing
	/// in this class clears it.
	/// </summary>
	bool	 iapinfoset;

	public void CheckInappInfo()
	{
		GameObject iapInfoLabel = transform.Find("Panel_GemStore/ItemGrid/Lbl_InAppInfo").gameObject;
		// Any nonzero adsInactive stat hides the info label; 0 shows it.
		if(UberManager.stats[((int) Stat.adsInactive)] != 0){
			((UILabel) iapInfoLabel.GetComponent(typeof(UILabel))).enabled = false;
		} else {
			((UILabel) iapInfoLabel.GetComponent(typeof(UILabel))).enabled = true;}
		if(! iapinfoset)
		{
			iapinfoset = true;
			StartCoroutine(((GUI_Label)iapInfoLabel.GetComponent(typeof(GUI_Label))).Replace("#",string.Empty,true));
		}
	}
	
	public void OnEnable()
	{

		// GameObject.Find returns null when no active object has the name, so the message goes out
		// only when an AdManager exists.
		if(GameObject.Find("AdManager"))
			GameObject.Find("AdManager").SendMessage("CheckAvailability");

		if(! UberManager.initialization)
			CheckInappInfo();
	}
	
	public void OnDisable()
	{
	}
	
	public void ShowGotGems(int gemsAmt)
	{
		GameObject gotGemsSprite = transform.Find("Panel_GemStore/Sprt_GotGems").gameObject;
		GameObject dimmer = transform.Find("Panel_GemStore/Dimmer").gameObject;
		GameObject gotGemsLabel = transform.Find("Panel_GemStore/Sprt_GotGems/Lbl_GotGems").gameObject;
		((GUI_Label) gotGemsLabel.GetComponent(typeof(GUI_Label))).label = LabelText.GotGems;
		((GUI_Label) gotGemsLabel.GetComponent(typeof(GUI_Label))).SetText();
		// "### ###" splits off the last three digits, so 1500 shows as "1 500".
		StartCoroutine(((GUI_Label) gotGemsLabel.GetComponent(typeof(GUI_Label))).Replace("#",gemsAmt.ToString("### ###"),true));
		TweenScale tweener = (TweenScale) gotGemsSprite.GetComponent(typeof(TweenScale));
		// From and to are set before every play, so the popup always grows from a tenth of its
		// size whatever the tween last held.
		tweener.from = new Vector3(0.1f,0.1f,0.1f);
		tweener.to = new Vector3(1,1,1);
		dimmer.SetActive(true);
		gotGemsSprite.SetActive(true);
		((UIPlayTween) gotGemsSprite.GetComponent(typeof(UIPlayTween))).Play(true);
		((UIPlayTween) dimmer.GetComponent(typeof(UIPlayTween))).Play(true);
	}
	
	public void HideGotGems()
	{
		GameObject gotGemsSprite = transform.Find("Panel_GemStore/Sprt_GotGems").gameObject;
		GameObject dimmer = transform.Find("Panel_GemStore/Dimmer").gameObject;
		// Nothing plays while the popup is inactive.
		if(gotGemsSprite.activeSelf)
		{
			((UIPlayTween) gotGemsSprite.GetComponent(typeof(UIPlayTween))).Play(false);
			((UIPlayTween) dimmer.GetComponent(typeof(UIPlayTween))).Play(false);
		}
	}
	
	public void PopulateGrid()
	{
		// Runs i from 2 to 14, creating 13 items.
		for(int i = 2; (i) < (15); i++)
		{
			GameObject item = ((GameObject)Object.Instantiate(itemPrefab, Vector3.zero, Quaternion.identity));
			// Assigning transform.parent keeps world scale, so local scale is reset to one
			// afterwards.
			item.transform.parent = itemsGrid;
			item.transform.localScale = Vector3.one;
		}
		populated = true;
	}
	
	public void ShowKamcordShareInstructions(int gemsAwarded)
	{
		GameObject dimmer = transform.Find("Panel_GemStore/Dimmer").gameObject;
		// The Yes button is reactivated and set to send no argument each time the dialog opens.
		GameObject YesBtn = kcShareDialog.transform.Find("Btn_Yes").gameObject;
		YesBtn.SetActive(true);
		((GUI_ButtonEvent) YesBtn.GetComponent(typeof(GUI_ButtonEvent))).sendArgument = false;
		GameObject winGemsLabel = kcShareDialog.transform.Find("Sprt_WinGems/Lbl_WinGems").gameObject;
		((GUI_Label) winGemsLabel.GetComponent(typeof(GUI_Label))).label = LabelText.WinGems;
		((GUI_Label) winGemsLabel.GetComponent(typeof(GUI_Label))).SetText();
		// Unlike ShowGotGems, the amount is inserted without digit grouping.
		StartCoroutine(((GUI_Label) winGemsLabel.GetComponent(typeof(GUI_Label))).Replace("#",gemsAwarded.ToString(),false));
		TweenScale tweener = (TweenScale) kcShareDialog.GetComponent(typeof(TweenScale));
		tweener.from = new Vector3(0.1f,0.1f,0.1f);
		tweener.to = new Vector3(1,1,1);
		dimmer.SetActive(true);
		kcShareDialog.SetActive(true);
		((UIPlayTween) kcShareDialog.GetComponent(typeof(UIPlayTween))).Play(true);
		((UIPlayTween) dimmer.GetComponent(typeof(UIPlayTween))).Play(true);
	}
	
	public void HideKamcordShareInstructions()
	{
		GameObject dimmer = transform.Find("Panel_GemStore/Dimmer").gameObject;
		if(kcShareDialog.activeSelf)
		{
			((UIPlayTween) kcShareDialog.GetComponent(typeof(UIPlayTween))).Play(false);
			((UIPlayTween) dimmer.GetComponent(typeof(UIPlayTween))).Play(false);
		}
	}
	
	public void Main(){}
}
