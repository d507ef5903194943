/*
 * Places an x-ray marker over its bug's screen position while that bug's Bug component reports it
 * as not visible. In every other case, including a null myBug, it disables the marker texture and
 * circle.
 */
using UnityEngine;

[System.Serializable]
public class GUI_XrayBug : MonoBehaviour  {
	
	public Transform myBug;
	public UITexture myCircle;

	UITexture myTextureComponent;
	void Start() {
		myTextureComponent = gameObject.GetComponent(typeof(UITexture)) as UITexture;
	}
	
	void Update() {
		if(myBug && !(myBug.gameObject.GetComponent(typeof(Bug)) as Bug).isVisible) {
			// The components are toggled only on a change, not rewritten every frame.
			if(!myTextureComponent.enabled) {
				myTextureComponent.enabled = true;
				myCircle.enabled = true;
			}

			// Map world position to screen position
			Vector3 screenPos = Camera.main.WorldToScreenPoint(myBug.position);
			// Map screen position to gui coordinates
			Vector3 worldPos = GUI_Control.nGuiCam.ScreenToWorldPoint(new Vector3(screenPos.x, screenPos.y, GUI_Control.nGuiCam.nearClipPlane));
			// Apply new position to xray object
			transform.position = new Vector3(worldPos.x, worldPos.y, transform.position.z);
			
		} else if(myTextureComponent.enabled) {
			myTextureComponent.enabled = false;
			myCircle.enabled = false;
		}
	}
}
