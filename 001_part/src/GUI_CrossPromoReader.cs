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
/// Every method and coroutine here is empty, so these URLs and lists are never read or filled by
/// this component.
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
	/// url has no inspector value, so it keeps this default.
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
	}
	
	public virtual void Start()
	{
	}
	
	public virtual IEnumerator StartCheckingConnection()
	{
		yield break;
	}
	
	public virtual void CheckPromos()
	{
	}
	
	public virtual IEnumerator CheckConnection()
	{
		yield break;
	}
	
	public virtual void Main()
	{
	}
}
