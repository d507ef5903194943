using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Describes one menu screen for GUI_Control.SwitchContainers: its panels, the extra tweened
/// holders that come and go with it, and whether the background and logo show behind it.
/// </summary>
[Serializable]
public class GUI_Container : MonoBehaviour
{
	public List<GameObject> myPanels = new List<GameObject>();
	public List<UIPlayTween> additionalContainers = new List<UIPlayTween>();
	public bool displayBackground;
	public bool displayLogo;
	public bool removePreviousContainer;
}
