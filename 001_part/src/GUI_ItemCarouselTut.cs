using System;
using UnityEngine;

/// <summary>
/// The hint on the item carousel that shows how to pick an item, until the first swipe.
/// </summary>
[Serializable]
public class GUI_ItemCarouselTut : MonoBehaviour
{
	public GameObject selectTut;

	public virtual void OnEnable()
	{
		if (!UberManager.initialization)
			selectTut.SetActive(UberManager.stats[(int)Stat.doneItemSelectTut] == 0);
	}

	public virtual void DoneSelectTut()
	{
		UberManager.stats[(int)Stat.doneItemSelectTut] = 1;
		selectTut.SetActive(false);
	}
}
