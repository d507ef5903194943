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
	
	/// <summary>
	/// Items are built on enable and destroyed on disable, so each enable shows the current
	/// gainedItems.
	/// </summary>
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
		int a = UberManager.gainedItems.Count;
		
		// Centres the row. Three items with the defaults span 1.0 and sit at -0.5, 0 and 0.5. With
		// no items nothing spawns.
		float fromX = ((a - 1) * itemSize) + ((a - 1) * offset);
		float to = (0 - fromX) / 2f;
		float _startX = to;
		
		foreach (Vector2 v in UberManager.gainedItems) {
			GameObject go = (GameObject)Instantiate(guiItemPrefab, spawner.position, Quaternion.identity);
			GUI_BugCoin bugCoin = go.GetComponent(typeof(GUI_BugCoin)) as GUI_BugCoin;
			
			bugCoin.SetItem(v);
			bugCoin.Free(false);
			
			go.transform.parent = spawner;
			float ccs = _startX;
			Vector3 cs = go.transform.localPosition;
			cs.x = ccs;
			go.transform.localPosition = cs;
			go.transform.localScale = Vector3.one * 0.02477f;
			
			_startX += offset + itemSize;
			
			(go.GetComponent(typeof(TweenScale)) as TweenScale).enabled = true;
			gainedItemGos.Add(go);
		}
	}
	
	public virtual void DeleteGainedItems()
	{
		for (var i = 0; i < gainedItemGos.Count; i++) {
			var go = gainedItemGos[i];
			gainedItemGos[i] = null;
			Destroy(go);
		}
	}
	
	
	public virtual void Main()
	{
	}
	
}
