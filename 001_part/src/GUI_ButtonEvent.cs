using System;
using UnityEngine;

/// <summary>
/// A menu button: a click sends its event by name to GUI_Control, with the int argument when
/// sendArgument is set. An empty event does nothing, and clicks are ignored while a screen switch
/// or any other step holds GUI_Controllable below 0.
/// </summary>
[Serializable]
public class GUI_ButtonEvent : MonoBehaviour
{
	public string @event = string.Empty;
	public bool sendArgument;
	public int argument;

	public virtual void OnClick()
	{
		if (string.IsNullOrEmpty(@event) || Statics.GUI_Controllable != 0)
			return;
		if (sendArgument)
			GUI_Control.GuiEvent(@event, argument);
		else
			GUI_Control.GuiEvent(@event);
	}
}
