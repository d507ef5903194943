/*
 * Keeps a tutorial marker widget over a tracked 3D transform and fades it out when the main camera
 * comes close. On enable it looks up the TutorialManager on "__Gameplay" and registers its own
 * GameObject in the slot that tutParent selects. For circle markers it also takes the matching
 * parent transform, and in every case it takes the manager's input blocker. Each frame, Update
 * projects the parent's position through the main camera to the screen and back into NGUI camera
 * space. It then switches the widget and its pointer between visibleColor and full transparency.
 */
using UnityEngine;

[System.Serializable]
public class GUI_TutorialCircle : MonoBehaviour  {
	
	/// <summary>
	/// Chooses which TutorialManager slot OnEnable fills; only the circle values also pick a parent
	/// transform to follow.
	/// </summary>
	public TutParent tutParent;
	public Transform myParent;
	public Transform inputBlocker;
	
	/// <summary>
	/// Records the current shown or hidden state, so the colours are rewritten only when that state
	/// changes.
	/// </summary>
	public bool visible = true;
	/// <summary>
	/// When false, Update never hides the widget, though it can still reveal it.
	/// </summary>
	public bool dependentOnCamDistance = true;
	
	public Color visibleColor = new Color(1, 1, 1, 0.6f);
	
	public UIWidget myPointer;
	/// <summary>
	/// World-space offset added to the parent position before it is projected to the screen.
	/// </summary>
	public Vector3 offsetPos = Vector3.zero;
	
	void Start () {
		(gameObject.GetComponent(typeof(UIWidget)) as UIWidget).color = visibleColor;
	}
	
	/// <summary>
	/// Like Start, this resets the widget to visibleColor, so re-enabling restores its alpha.
	/// </summary>
	void OnEnable () {
		(gameObject.GetComponent(typeof(UIWidget)) as UIWidget).color = visibleColor;
		
		TutorialManager tutorialManager = null;
		
		GameObject gameplayScripts = GameObject.Find("__Gameplay");
		if(gameplayScripts) {
			tutorialManager = gameplayScripts.GetComponent(typeof(TutorialManager)) as TutorialManager;
			
			// The circle cases take the manager's matching parent transform; the icon cases after
			// them only register this object, so myParent keeps whatever it already held.
			if(tutParent == TutParent.Mouth) {
				myParent = tutorialManager.mouthCircleParent;
				tutorialManager.mouthCircle = gameObject;
			} else if(tutParent == TutParent.Head) {
				myParent = tutorialManager.headCircleParent;
				tutorialManager.headCircle = gameObject;
			} else if(tutParent == TutParent.Belly) {
				myParent = tutorialManager.bellyCircleParent;
				tutorialManager.bellyCircle = gameObject;
			} else if(tutParent == TutParent.Arm_L) {
				myParent = tutorialManager.armLCircleParent;
				tutorialManager.armLCircle = gameObject;
			} else if(tutParent == TutParent.Arm_R) {
				myParent = tutorialManager.armRCircleParent;
				tutorialManager.armRCircle = gameObject;
			} else if(tutParent == TutParent.Eye_L) {
				myParent = tutorialManager.eyeLCircleParent;
				tutorialManager.eyeLCircle = gameObject;
			} else if(tutParent == TutParent.Eye_R) {
				myParent = tutorialManager.eyeRCircleParent;
				tutorialManager.eyeRCircle = gameObject;
			} else if(tutParent == TutParent.Foot_L) {
				myParent = tutorialManager.footLCircleParent;
				tutorialManager.footLCircle = gameObject;
			} else if(tutParent == TutParent.Foot_R) {
				myParent = tutorialManager.footRCircleParent;
				tutorialManager.footRCircle = gameObject;
			} else if(tutParent == TutParent.Toe_R) {
				myParent = tutorialManager.toeRCircleParent;
				tutorialManager.toeRCircle = gameObject;
			} else if(tutParent == TutParent.Toe_L) {
				myParent = tutorialManager.toeLCircleParent;
				tutorialManager.toeLCircle = gameObject;
			} else if(tutParent == TutParent.Fat_R) {
				myParent = tutorialManager.fatRCircleParent;
				tutorialManager.fatRCircle = gameObject;
			} else if(tutParent == TutParent.Fat_L) {
				myParent = tutorialManager.fatLCircleParent;
				tutorialManager.fatLCircle = gameObject;
			} else if(tutParent == TutParent.Polyp_R) {
				myParent = tutorialManager.polypRCircleParent;
				tutorialManager.polypRCircle = gameObject;
			} else if(tutParent == TutParent.Polyp_C) {
				myParent = tutorialManager.polypCCircleParent;
				tutorialManager.polypCCircle = gameObject;
			}
			
			else if(tutParent == TutParent.Tongue) {
				tutorialManager.tongueIcon = gameObject;
			} else if(tutParent == TutParent.Trunk) {
				tutorialManager.trunkIcon = gameObject;
			} else if(tutParent == TutParent.MouthStretch) {
				tutorialManager.mouthStretchIcon = gameObject;
			} else if(tutParent == TutParent.MouthCloser) {
				tutorialManager.mouthCloseIcon = gameObject;
			} else if(tutParent == TutParent.TrunkFootL) {
				tutorialManager.trunkFootLIcon = gameObject;
			} else if(tutParent == TutParent.TrunkFootR) {
				tutorialManager.trunkFootRIcon = gameObject;
			} else if(tutParent == TutParent.HeadRot) {
				tutorialManager.headRotIcon = gameObject;
			}  else if(tutParent == TutParent.Polyp) {
				tutorialManager.polypIcon = gameObject;
			}  else if(tutParent == TutParent.EyeLStretch) {
				tutorialManager.eyeLStretchIcon = gameObject;
			}  else if(tutParent == TutParent.EyeRStretch) {
				tutorialManager.eyeRStretchIcon = gameObject;
			}
			// Update reads inputBlocker every frame, and it is assigned only on this path, when
			// "__Gameplay" is found.
			inputBlocker = tutorialManager.inputBlocker.transform;
		}
	}
	
	void Update () {
		if(myParent) {
			// Fetch parent position
			float myXpos = myParent.position.x + offsetPos.x; 
			float myYpos = myParent.position.y + offsetPos.y; 
			Vector3 canvas = new Vector3(myXpos, myYpos, myParent.position.z + offsetPos.z); // Canvas target
			Vector3 screenPos =  Camera.main.WorldToScreenPoint(canvas);
		    
			// The screen point is mapped back through the NGUI camera at its near plane, so the
			// widget sits over the parent on screen; z keeps the widget's own depth.
			Vector3 worldPos = GUI_Control.nGuiCam.ScreenToWorldPoint(
				new Vector3(screenPos.x, screenPos.y, GUI_Control.nGuiCam.nearClipPlane));
			
			// Follow parent
			transform.position = new Vector3(worldPos.x, worldPos.y, transform.position.z);
			
			// Check distance between camera and in-game input blocker
			// if camera is near blocker, hide the buttons
			float distanceLocalCam = (Camera.main.transform.position - inputBlocker.position).sqrMagnitude + 30 ;
			// Lifting the camera to the target's height makes distanceNearCam a squared horizontal
			// (x/z) distance. E.g. camera (0,10,0), blocker (0,5,0) gives distanceLocalCam
			// 25+30=55; target (3,2,4) gives distanceNearCam 9+16=25, and 55>=25 hides the widget.
			Vector3 cameraPos = new Vector3(Camera.main.transform.position.x, canvas.y, Camera.main.transform.position.z); // Map to same plane as bug
			float distanceNearCam = (cameraPos - canvas).sqrMagnitude;
			
			// To hide buttons as soon as camera gets near
			if(visible && distanceLocalCam >= distanceNearCam && dependentOnCamDistance) {
				visible = false;
				(gameObject.GetComponent(typeof(UIWidget)) as UIWidget).color = new Color(1, 1, 1 ,0);
				if(myPointer) myPointer.color = new Color(1, 1, 1, 0);
			} else if(!visible && distanceLocalCam <= distanceNearCam) {
				// Reappears once the padded blocker distance is at or below the target distance,
				// whatever dependentOnCamDistance is set to.
				visible = true;
				(gameObject.GetComponent(typeof(UIWidget)) as UIWidget).color = visibleColor;
				if(myPointer) myPointer.color = visibleColor;
			} 
		}
	}
}
