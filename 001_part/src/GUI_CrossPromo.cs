/*
 * Shows a cross-promotion image by assigning the given texture to its UI texture.
 */
using System;
using UnityEngine;

[Serializable]
public class GUI_CrossPromo : MonoBehaviour
{
	public UITexture promoTexture;
	
	
	public virtual void SetPromoAd(Texture2D image)
	{
		promoTexture.mainTexture = image;
	}
	
	public virtual void Main()
	{
	}
	
}
