using System;
using System.Collections;
using UnityEngine;

/// <summary>
/// The slot under a storage cell: a coin (itemTypeIndex -1), a gem (-2) or an item of that index.
/// Coins and gems show through the shared materials GUI_Control hands to ChangeMtl, an item
/// through its sprite. Its collider lets an item be tapped while no bug covers it.
/// </summary>
[Serializable]
public class GUI_BugCoin : MonoBehaviour
{
	public int itemTypeIndex = -1;
	public int itemAmt;
	public bool activated;
	public Vector2 myPlaceInGrid;
	public GUI_Visibilator visibilator;
	public UI2DSprite itemSprite;
	public UILabel itemAmtLbl;
	public GameObject glow;

	public virtual void SetItem(Vector2 item)
	{
		itemTypeIndex = Mathf.RoundToInt(item.x);
		itemAmt = Mathf.RoundToInt(item.y);
		itemSprite.gameObject.SetActive(true);
		itemSprite.sprite2D = MySpriteManager.itemSprites[itemTypeIndex];
		itemAmtLbl.text = itemAmt.ToString();
	}

	public virtual void SetGem()
	{
		itemTypeIndex = -2;
	}

	/// <summary>
	/// The material is shared, so a later change of its alpha reaches every coin that uses it.
	/// </summary>
	public virtual void ChangeMtl(Material mtl)
	{
		gameObject.renderer.sharedMaterial = mtl;
	}

	public virtual void SetSpriteAlpha(float alpha)
	{
		Color color = itemSprite.color;
		color.a = alpha;
		itemSprite.color = color;
	}

	/// <summary>
	/// An activated slot, one a bug has reached, glows.
	/// </summary>
	public virtual void CheckGlow()
	{
		glow.SetActive(activated);
	}

	public virtual void DisableSpriteCollider()
	{
		collider.enabled = false;
	}

	/// <summary>
	/// A free slot has no bug on it, so its item can be tapped; under a bug, or shown at the disco,
	/// it cannot.
	/// </summary>
	public virtual void Free(bool free)
	{
		collider.enabled = free;
	}

	/// <summary>
	/// The pop when the storage clearance pays the slot: it swells by half and settles back
	/// within a third of a second of real time.
	/// </summary>
	public virtual IEnumerator Zwinng()
	{
		Vector3 size = transform.localScale;
		float lerp = 0;
		while (lerp < 1)
		{
			lerp += RealTime.deltaTime * 3;
			transform.localScale = size * Mathf.Lerp(1.5f, 1, Mathf.Abs(lerp * 2 - 1));
			yield return null;
		}
		transform.localScale = size;
	}

	public virtual void OnClick()
	{
		if (itemTypeIndex >= 0 && Statics.GUI_Controllable == 0)
			((GUI_Control)GameObject.Find("UI Root").GetComponent(typeof(GUI_Control))).ClickedStorageItem(myPlaceInGrid, itemTypeIndex, activated);
	}
}
