using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class CrossPromoAd
{
	public Texture2D promoImage;
	public string promoLink;
	public bool wasShown;

	public CrossPromoAd(Texture2D promoImageDef, string promoLinkDef, bool wasShownDef)
	{
		promoImage = promoImageDef;
		promoLink = promoLinkDef;
		wasShown = wasShownDef;
	}
	
}

/// <summary>
/// Reads the promotion list from url (freeUrl with fv, else premiumUrl; txtFile when testing), one
/// promotion a line: its image address and its link. Each image is loaded into crossPromos.
/// </summary>
[Serializable]
public class GUI_CrossPromoReader : MonoBehaviour
{
	public List<CrossPromoAd> crossPromos_;

	public bool testing;

	public string freeUrl;
	public string premiumUrl;
	string url;

	public TextAsset txtFile;


	WWW wwwCheck;
	bool internetAvailable;

	
	/// <summary>
	/// Unity loads inspector values into public serialized fields after construction. The private
	/// url has no inspector value; Awake sets it from them.
	/// </summary>
	public GUI_CrossPromoReader()
	{
		crossPromos_ = new List<CrossPromoAd>();
		freeUrl = "http://promo-free.example/CrossPromo.txt";
		premiumUrl = "http://promo.example/CrossPromo.txt";
		url = "http://promo-free.example/CrossPromo.txt";
	}
	
	[NonSerialized]
	public static List<CrossPromoAd> crossPromos = new List<CrossPromoAd>();
	
	[NonSerialized]
	public static string currentAppUrl;
	
	public virtual void Awake()
	{
		url = UberManager.fv ? freeUrl : premiumUrl;
	}
	
	public virtual void Start()
	{
		StartCoroutine(StartCheckingConnection());
	}
	
	public virtual IEnumerator StartCheckingConnection()
	{
		yield return StartCoroutine(CheckConnection());
		if (internetAvailable)
			CheckPromos();
	}
	
	public virtual void CheckPromos()
	{
		string list = testing ? txtFile.text : wwwCheck.text;
		StartCoroutine(LoadPromos(list.Split('\n')));
	}
	
	public virtual IEnumerator LoadPromos(string[] lines)
	{
		foreach (string line in lines)
		{
			string[] promo = line.Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
			if (promo.Length < 2)
				continue;
			WWW wwwImage = new WWW(promo[0]);
			yield return wwwImage;
			if (wwwImage.error == null)
				crossPromos.Add(new CrossPromoAd(wwwImage.texture, promo[1], false));
		}
	}
	
	public virtual IEnumerator CheckConnection()
	{
		wwwCheck = new WWW(url);
		yield return wwwCheck;
		internetAvailable = wwwCheck.error == null;
	}
	
	public virtual void Main()
	{
	}
}
