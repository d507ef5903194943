using System;
using UnityEngine;

/// <summary>
/// Keeps UberManager.visibleGuiBugs to the storage bugs that are on the GUI camera's screen, as
/// the list scrolls. It watches the bug of a GUI_BugTransformer on the same object; a coin has no
/// bug, so for a coin the check lists nothing. With doVisibility off (the hint row in play) the bug
/// is left out of the list altogether.
/// </summary>
[Serializable]
public class GUI_Visibilator : MonoBehaviour
{
	public bool doVisibility = true;

	public virtual void Update()
	{
		CheckVisibility();
	}

	public virtual void CheckVisibility()
	{
		GUI_BugTransformer transformer = (GUI_BugTransformer)GetComponent(typeof(GUI_BugTransformer));
		if (!doVisibility || !transformer || !transformer.myBug)
			return;
		float screenY = GUI_Control.nGuiCam.WorldToScreenPoint(transform.position).y;
		bool visible = screenY >= 0 && screenY <= Screen.height;
		bool listed = UberManager.visibleGuiBugs.Contains(transformer.myBug);
		if (visible && !listed)
			UberManager.visibleGuiBugs.Add(transformer.myBug);
		else if (!visible && listed)
			UberManager.visibleGuiBugs.Remove(transformer.myBug);
	}
}
