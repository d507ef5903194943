/*
 * Hooks the static buy event, initializes the plugin without debug, and turns matching billing
 * messages into gem grants sent to UI Root, notifying the gem store container when it exists.
 */
using UnityEngine;

public class TOMHelper: MonoBehaviour 
{
	void Start () 
	{
		TOMCallback.OnBuy += OnBought;
		TOMPlugin.Initialize (false);
	}
	
	void OnBought(string message)
	{
		Debug.Log(string.Format("Telecom billing message: {0}", message));

		// Only these three exact strings grant gems; any other message is just logged.
		if(message == "5159704 true")
		{
			GameObject.Find("UI Root").SendMessage("BoughtGems",1000);
			
			if(GameObject.Find("Container_GemStore"))
			{
				GameObject.Find("Container_GemStore").SendMessage("ShowGotGems",1000);
			}
		}
		else if(message == "5159705 true")
		{
			GameObject.Find("UI Root").SendMessage("BoughtGems",4000);
			
			if(GameObject.Find("Container_GemStore"))
			{
				GameObject.Find("Container_GemStore").SendMessage("ShowGotGems",4000);
			}
		}
		else if(message == "5159706 true")
		{
			GameObject.Find("UI Root").SendMessage("BoughtGems",8000);
			
			if(GameObject.Find("Container_GemStore"))
			{
				GameObject.Find("Container_GemStore").SendMessage("ShowGotGems",8000);
			}
		}

	}
}
