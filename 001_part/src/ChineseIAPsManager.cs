using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// One gem pack of the carrier billing: its name and price as the gem store shows them, the gems
/// it gives and its product code at each carrier.
/// </summary>
[Serializable]
public class ChineseIAP
{
	public string chineseName;
	public string price;
	public int gems;
	public string telecomAlias;
	public string mmPaycode;
	public string unicomSku;

	public ChineseIAP(string chineseName, string price, int gems, string telecomAlias, string mmPaycode, string unicomSku)
	{
		this.chineseName = chineseName;
		this.price = price;
		this.gems = gems;
		this.telecomAlias = telecomAlias;
		this.mmPaycode = mmPaycode;
		this.unicomSku = unicomSku;
	}
}

/// <summary>
/// The game's joint to the carrier billing plug-ins, on "ChineseIAPsManager". ChinaBuy(index), sent
/// by GUI_Control.BuyIAP_Item, buys that gem pack through the carrier SIM_Manager found for the SIM:
/// telecom through TOMPlugin (TOMHelper hands out the gems for its answers), mm through
/// ChinamobileIAP, unicom through ChinaunicomIAP; with an unknown SIM nothing is bought. The mm
/// and unicom answers come to Answered, where a paid one gives the gems as TOMHelper does.
/// </summary>
[Serializable]
public class ChineseIAPsManager : MonoBehaviour
{
	/// <summary>
	/// In BuyIAP_Item's order: 1000 gems for 3 RMB, 4000 for 9 and 8000 for 15.
	/// </summary>
	public static List<ChineseIAP> chineseIaps = new List<ChineseIAP>
	{
		new ChineseIAP("一把宝石", "¥3", 1000, "5159704", "YOUR_MM_PAYCODE_1", "YOUR_UNICOM_SKU_1"),
		new ChineseIAP("一堆宝石", "¥9", 4000, "5159705", "YOUR_MM_PAYCODE_2", "YOUR_UNICOM_SKU_2"),
		new ChineseIAP("一箱宝石", "¥15", 8000, "5159706", "YOUR_MM_PAYCODE_3", "YOUR_UNICOM_SKU_3"),
	};
	public string mmAppId = "YOUR_MM_APP_ID";
	public string mmAppKey = "YOUR_MM_APP_KEY";
	public string unicomAppKey = "YOUR_UNICOM_APP_KEY";

	/// <summary>
	/// SIM_Manager names the carrier in its Start; then that carrier's plug-in is set up.
	/// </summary>
	public virtual IEnumerator Start()
	{
		while (SIM_Manager.iapChannel == null)
			yield return null;
		if (SIM_Manager.iapChannel == "telecom")
			TOMPlugin.Initialize(false);
		else if (SIM_Manager.iapChannel == "mm")
			ChinamobileIAP.Instance().Initialize(mmAppId, mmAppKey, chineseIaps.ConvertAll(iap => iap.mmPaycode).ToArray(), new string[0], new string[0], string.Empty);
		else if (SIM_Manager.iapChannel == "unicom")
			ChinaunicomIAP.Instance().Init(unicomAppKey);
	}

	public virtual void ChinaBuy(int itemIndex)
	{
		ChineseIAP iap = chineseIaps[itemIndex];
		if (SIM_Manager.iapChannel == "telecom")
			TOMPlugin.BuyItem(iap.telecomAlias, iap.chineseName);
		else if (SIM_Manager.iapChannel == "mm")
			ChinamobileIAP.Instance().Purchase(iap.mmPaycode);
		else if (SIM_Manager.iapChannel == "unicom")
			ChinaunicomIAP.Instance().Pay(iap.unicomSku);
		else
			Debug.Log("No carrier billing for this SIM, " + iap.chineseName + " not bought");
	}

	/// <summary>
	/// A carrier answers "&lt;product code&gt; true" when the pack is paid and "... false" when not.
	/// </summary>
	public virtual void Answered(string message)
	{
		string[] answer = message.Split(' ');
		foreach (ChineseIAP iap in chineseIaps)
		{
			if (answer.Length == 2 && answer[1] == "true" && (answer[0] == iap.mmPaycode || answer[0] == iap.unicomSku))
			{
				GameObject.Find("UI Root").SendMessage("BoughtGems", iap.gems);
				if (GameObject.Find("Container_GemStore"))
					GameObject.Find("Container_GemStore").SendMessage("ShowGotGems", iap.gems);
			}
		}
	}
}

/// <summary>
/// On "ChinamobileIAPCallback" and "ChinaunicomIAPCallback", where those plug-ins answer a purchase
/// by calling Buy; the answer goes on to ChineseIAPsManager.Answered.
/// </summary>
public class ChineseIAPCallback : MonoBehaviour
{
	public virtual void Buy(string message)
	{
		GameObject.Find("ChineseIAPsManager").SendMessage("Answered", message);
	}
}
