/*
 * On Start, picks which tween fills the container's first additional slot: the coin-and-gem header
 * when fv is set, otherwise the coin header.
 */
using System;
using UnityEngine;

[Serializable]
public class GUI_FvHeaderMod : MonoBehaviour
{
	public UIPlayTween coinHeader;
	public UIPlayTween coinGemHeader;

	public GUI_FvHeaderMod()
	{
		
	}

	public virtual void Start()
	{
		if (UberManager.fv) {
			(gameObject.GetComponent(typeof(GUI_Container)) as GUI_Container).additionalContainers[0] = coinGemHeader;
		}
		else {
			(gameObject.GetComponent(typeof(GUI_Container)) as GUI_Container).additionalContainers[0] = coinHeader;
		}
	}

	public virtual void Main()
	{
	}
	
}
