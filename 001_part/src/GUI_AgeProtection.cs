/*
 * Shows a randomly chosen swipe direction on a label and starts the swipe detector with that
 * choice, passing on the object, event and argument to trigger.
 */
using Boo.Lang.Runtime;
using UnityEngine;

[System.Serializable]
public class GUI_AgeProtection : MonoBehaviour
{
	public  void  SetDirectionGoal( string receiverGo, string executeEvent, int argument )
	{
		// Integer Random.Range excludes 5, so the draw is 1 to 4. The same number goes to the
		// detector, matching the label: 1 left, 2 right, 3 up, 4 down.
		int randomDirection = Random.Range(1, 5);
		if (randomDirection == 1)
		{
			((GUI_Label)@apLabel.GetComponent(typeof(GUI_Label))).label = LabelText.SwipeLeft;
			((GUI_Label)@apLabel.GetComponent(typeof(GUI_Label))).SetText();
		}
		else if (randomDirection == 2)
		{
			((GUI_Label)@apLabel.GetComponent(typeof(GUI_Label))).label = LabelText.SwipeRight;
			((GUI_Label)@apLabel.GetComponent(typeof(GUI_Label))).SetText();
		}
		else if (randomDirection == 3)
		{
			((GUI_Label)@apLabel.GetComponent(typeof(GUI_Label))).label = LabelText.SwipeUp;
			((GUI_Label)@apLabel.GetComponent(typeof(GUI_Label))).SetText();
		}
		else
		{
			((GUI_Label)@apLabel.GetComponent(typeof(GUI_Label))).label = LabelText.SwipeDown;
			((GUI_Label)@apLabel.GetComponent(typeof(GUI_Label))).SetText();
		}
		StartCoroutine_Auto(@swipeDetector.SetSwipeDetector(randomDirection, receiverGo, executeEvent, argument));
	}
	
	public  void  Main()
	{
	}
	
	public GameObject apLabel;
	
	public GUI_SwipeDetect swipeDetector;
}
