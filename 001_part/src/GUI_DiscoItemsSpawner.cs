/*
 * Lays out one icon for each gained item in a centered horizontal row under the spawner each time
 * the object is enabled. Those icons are destroyed when it is disabled.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class GUI_DiscoItemsSpawner : MonoBehaviour
{
	public Transform spawner;
	public float offset;
	public float itemSize;

	public GameObject guiItemPrefab;
	
	List<GameObject> gainedItemGos;

	public GUI_DiscoItemsSpawner()
	{
		offset = 0.1f;
		itemSize = 0.4f;
		gainedItemGos = new List<GameObject>();
	}
	
	public virtual void OnEnable()
	{
		ShowGainedItems();
	}
	
	public virtual void OnDisable()
	{
		DeleteGainedItems();
	}
	
	public virtual void ShowGainedItems()
	{
		int itemCount = UberManager.gainedItems.Count;
		
		// Span between the first and last centers, e.g. 3 items of size 0.4 with offset 0.1 give
		// 1.0, so x runs -0.5, 0, 0.5.
		float rowWidth = ((itemCount - 1) * itemSize) + ((itemCount - 1) * offset);
		float itemX = (0 - rowWidth) / 2f;
		
		foreach (Vector2 item in UberManager.gainedItems) {
			GameObject itemGo = (GameObject)Instantiate(guiItemPrefab, spawner.position, Quaternion.identity);
			GUI_BugCoin bugCoin = itemGo.GetComponent(typeof(GUI_BugCoin)) as GUI_BugCoin;
			
			bugCoin.SetItem(item);
			bugCoin.Free(false);
			
			// Parented before the local x is set, so the position is measured from the spawner.
			itemGo.transform.parent = spawner;
			Vector3 localPos = itemGo.transform.localPosition;
			localPos.x = itemX;
			itemGo.transform.localPosition = localPos;
			itemGo.transform.localScale = Vector3.one * 0.02477f;
			
			itemX += offset + itemSize;
			
			(itemGo.GetComponent(typeof(TweenScale)) as TweenScale).enabled = true;
			gainedItemGos.Add(itemGo);
		}
	}
	
	public virtual void DeleteGainedItems()
	{
		for (var i = 0; i < gainedItemGos.Count; i++) {
			var itemGo = gainedItemGos[i];
			gainedItemGos[i] = null;
			Destroy(itemGo);
		}
	}
	
	
	public virtual void Main()
	{
	}
	
}
