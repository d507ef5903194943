/*
 * Keeps this object active only when UberManager.fv is set, checked once at Start.
 */
using System;
using UnityEngine;

[Serializable]
public class GUI_FvObjEnabler : MonoBehaviour
{
	public GUI_FvObjEnabler()
	{
		
	}

	public virtual void Start()
	{
		gameObject.SetActive(UberManager.fv);
	}

	public virtual void Main()
	{
	}
	
}
