using System;
using UnityEngine;

/// <summary>
/// The background behind the menus: the main picture or the storage picture, and the logos.
/// </summary>
[Serializable]
public class GUI_Background : MonoBehaviour
{
	public GameObject mainBackground;
	public GameObject storageBackground;
	public GameObject logo;
	public GameObject chinaLogo;

	public virtual void ToMainBackground()
	{
		mainBackground.SetActive(true);
		storageBackground.SetActive(false);
	}

	public virtual void ToStorageBackground()
	{
		storageBackground.SetActive(true);
		mainBackground.SetActive(false);
	}
}
