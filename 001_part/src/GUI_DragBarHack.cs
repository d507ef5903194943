/*
 * Turns a press on this object into drag-start and drag-over messages sent to its own components.
 */
using System;
using UnityEngine;

[Serializable]
public class GUI_DragBarHack : MonoBehaviour
{
	public GUI_DragBarHack()
	{
	}
	
	public virtual void OnPress(bool isPressed)
	{
		if (isPressed) {
			gameObject.SendMessage("OnDragStart");
			gameObject.SendMessage("OnDragOver");
		}
	}
	
	public virtual void Main()
	{
	}
	
	
}
