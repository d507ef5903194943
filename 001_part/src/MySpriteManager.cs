using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Sits on the "SpriteManager_HD" prefab that GUI_Control instantiates; on load it publishes its
/// item sprites, indexed by item number, for GUI_HeldItem_Store.
/// </summary>
[Serializable]
public class MySpriteManager : MonoBehaviour
{
	public static List<Sprite> itemSprites = new List<Sprite>();
	public Sprite[] sprites = new Sprite[0];

	public virtual void Awake()
	{
		itemSprites = new List<Sprite>(sprites);
	}
}
