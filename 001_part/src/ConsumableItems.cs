using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The item store's consumables, on "ConsumableItemsManager"; an item's index in the list is its
/// itemIndex, the x of UberManager.ownedItems and of storage item slots. The X-ray is the one item
/// whose use the game has (GUI_ItemSprite).
/// </summary>
[Serializable]
public class ConsumableItems : MonoBehaviour
{
	public List<SpecialItemDef> consumableItems = new List<SpecialItemDef>
	{
		new SpecialItemDef(0, "Xray", 3, 300, 3, 300),
	};
}
