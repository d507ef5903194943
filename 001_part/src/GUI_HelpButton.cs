/*
 * Shows the help button at half alpha while no tutorial is active and fully opaque while one is.
 * It compares Statics.tutorialActive with its last value every frame, and applies the colour again
 * after a two-frame wait on enable or on UpdateColorOnFinished.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class GUI_HelpButton : MonoBehaviour
{
	/// <summary>
	/// This initializer reads the static flag when the component is created.
	/// </summary>
	public bool	 tutorialStateWas = Statics.tutorialActive;

	public void OnEnable()
	{
		StartCoroutine(CheckColor());
	}
	
	public void Update()
	{
		if(tutorialStateWas != Statics.tutorialActive)
		{
								if(! Statics.tutorialActive)
					SetColor(new Color(1,1,1,0.5f));
								else
					SetColor(new Color(1,1,1,1));
			tutorialStateWas = Statics.tutorialActive;
		}
	}
	
	public void SetColor(Color toColor)
	{
		((UIWidget) gameObject.GetComponent(typeof(UIWidget))).color = toColor;
	}
	
	public void UpdateColorOnFinished()
	{
		StartCoroutine(CheckColor());
	}
	
	public IEnumerator CheckColor()
	{
			// Two frames pass before the flag is read, so the colour reflects the flag as it
			// stands then, not at the moment of enabling.
			yield return null;
			yield return null;
		tutorialStateWas = Statics.tutorialActive;
						if(! Statics.tutorialActive)
					SetColor(new Color(1,1,1,0.5f));
								else
					SetColor(new Color(1,1,1,1));
		tutorialStateWas = Statics.tutorialActive;
	}
	
	public void Main(){}
}
