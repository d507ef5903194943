using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The item store's consumables, on "ConsumableItemsManager"; an item's index in the list is its
/// itemIndex, the x of UberManager.ownedItems and of storage item slots.
/// </summary>
[Serializable]
public class ConsumableItems : MonoBehaviour
{
	public List<SpecialItemDef> consumableItems = new List<SpecialItemDef>
	{
		new SpecialItemDef(0, "Xray", 3, 300, 3, 300),
		new SpecialItemDef(1, "Pepper", 3, 200, 2, 0),
		new SpecialItemDef(2, "Rain", 3, 200, 2, 200),
		new SpecialItemDef(3, "Thunder", 3, 300, 3, 0),
		new SpecialItemDef(4, "Disco", 1, 500, 5, 0),
	};
}
