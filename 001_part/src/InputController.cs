/*
 * Turns touch and mouse input into gameplay actions on the monster and into bug chaining in the
 * bugs menu. Update runs DoTouches each frame, which reads only the first touch and routes each
 * phase to a press, hold or release handler. DoClicks routes mouse buttons to the same handlers,
 * and Statics.atBugsMenu picks the gameplay set or the storage set. A press raycasts to pick
 * clickedObj and prepares its drag state; holds then move nodes, animate nodes or feed camera
 * rotation; the release hands the result to MonsterController and resets. State shared across the
 * three phases includes clickSequenceInProgress, dragging, the limiter colliders and the global
 * Statics flags.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

[System.Serializable]
public class InputController : MonoBehaviour 
{
	public GameObject bugSphere;
	public GameObject touchSphere;
	public GameObject raycastSphere;
	
	// Where the clicked object is stored.
	public GameObject clickedObj;
	
	// The distance that should be covered with a finger's movements in order to make a node move a unit in world space. Less for bigger movements, more for finer control.
	public float touchDistance;
	
	// the gameobject with which we raycast against to move the nodes. Will be moved to the same place as the node
	public GameObject localInputPlane;
	
	// how much must a finger move in order to count as a drag, not a click
	public float swipeScreenLimitRelative;
	/// <summary>
	/// Drag threshold in pixels, scaled from swipeScreenLimitRelative as if that value were
	/// measured on a 480-pixel-wide screen; see SetVars.
	/// </summary>
	private float swipeScreenLimit;
	/// <summary>
	/// Scales how far a dragged mouth or eye target is pulled in z: the target's z is lowered by
	/// the drag magnitude times this value.
	/// </summary>
	public float toFrontModifier;
	
	
	/// <summary>
	/// Limiter objects whose colliders are enabled only while their node type is being dragged;
	/// drags are held to them, and OnClickRelease disables all five.
	/// </summary>
	public GameObject limit_Mouth;
	public GameObject limit_Eyes;
	public GameObject limit_Eyes_Small;
	public GameObject limit_Polyps;
	public GameObject limit_Toes;
	
	/// <summary>
	/// While true, hold and release events are dropped. BreakInput sets it before forcing its own
	/// release, and each new press clears it.
	/// </summary>
	private bool ignoreInputHoldAndRelease = true;
	
	private MonsterController monsterController;
	/// <summary>
	/// Layer masks built in SetVars; rCastMask covers every monster part that a gameplay press may
	/// pick.
	/// </summary>
	private int rCastMask;
	private int inputMask;
	private int bugMask;
	private int guiBugMask;
	private int localInputMask;
	
	/// <summary>
	/// Set when a press lands on an NGUI widget; it blocks gameplay hold handling until the next
	/// release clears it.
	/// </summary>
	private bool clickedAtGUI;
	
	/// <summary>
	/// Shared by all raycasts; some steps reuse the point left here by an earlier cast, for example
	/// the point DragClosestLipsNode receives.
	/// </summary>
	private RaycastHit hit;
	
	/// <summary>
	/// Screen position of the press; the hold and release handlers measure the total swipe distance
	/// from it.
	/// </summary>
	private Vector2 clickStartPos;
	
	private Vector3 clickedOffset;
	
	private bool dragging;
	
	private Vector2 initialHit;
	/// <summary>
	/// The clicked node's world XY at press time; drag magnitudes are XY distances from it to the
	/// current hit.
	/// </summary>
	private Vector2 initialClickedObjPos;
	
	/// <summary>
	/// Index of the clicked node in its MonsterController list (lips, eyes, polyps or toes) and its
	/// world position at press; both are passed to DragNode.
	/// </summary>
	private int clickedIndex;
	private Vector3 originalNodePos;
	
	// Click/drag vars
	private Vector2 screenHeldLastTimeAt;
	/// <summary>
	/// The limiter chosen for the current drag; it is set only by mouth, eye, polyp and toe
	/// presses.
	/// </summary>
	private GameObject limiter;
	private Vector3 clickedObjInitPos;
	/// <summary>
	/// Distance from the press to the last hold. A value of 0 at release means no hold frame was
	/// seen, which OnClickRelease treats as a flick.
	/// </summary>
	private float heldMagnitudeLastTime;
	/// <summary>
	/// True from a press until its release; without it the hold and release handlers skip their
	/// work.
	/// </summary>
	private bool clickSequenceInProgress;
	
	// NGUI
	public Camera nguiCam;
	
	public GameObject gameplayObj;
	
	/// <summary>
	/// End of the current bug chain in the storage menu. connectedBugs holds the chain in order,
	/// with the first pressed bug at index 0.
	/// </summary>
	private Bug lastConnectedBug;
	public List<GameObject> connectedBugs = new List<GameObject>();
	/// <summary>
	/// Disabled while a bug chain is being drawn so the finger does not scroll the storage view;
	/// re-enabled on release.
	/// </summary>
	public UIDragScrollView scrollCollider;
	
	public ParticleSystem fingerParticles;
	
	/// <summary>
	/// Replaced in SetVars by the input blocker and belly layers together, so a belly check hits a
	/// blocker placed in front of the belly instead.
	/// </summary>
	private int bellyMask = 1;
	
	// UI
	private GameObject uiRoot;
	
	public UILabel debugLabel;
	
	// Input delays
	
	private bool waitForFixedClickdown;
	private bool waitForFixedClickheld;
	private bool waitForFixedClickup;
	
	private int canControlLastTime;
	
	private bool moveRegistered;
	
	private string touchDebug;
	private Vector2 clickStartAt;
	
	// Swipe camera
	public float camSlowdownSpeed = .4f;
	/// <summary>
	/// Upper bound for Statics.CamInputHorizontal in both directions, used while holding and in the
	/// momentum coroutine.
	/// </summary>
	public float maximumSwipeSpeed = 0.15f;
	
	/// <summary>
	/// A drag counts as horizontal when its vertical movement is below this percentage of its
	/// horizontal movement; see CheckHorizontalSwipe.
	/// </summary>
	public float horizSwipePercent = 30f;
	
	/// <summary>
	/// Set by CheckHorizontalSwipe when a horizontal swipe covers more than 100 pixels across.
	/// </summary>
	private bool horiSwipeIsTooLarge;
	
	
	
	/// <summary>
	/// SetVars lowers Statics.canControl by one through ResetVars, and InputReady raises it again.
	/// Start therefore leaves the counter where it found it and clears ignoreInputHoldAndRelease.
	/// </summary>
	public void Start()
	{
		SetVars();
		InputReady();
	}
	
	/// <summary>
	/// Statics.canControl works as a shared lock count: presses and holds are handled only while it
	/// is exactly zero, so this decrement is balanced by InputReady.
	/// </summary>
	public void ResetVars()
	{
		Statics.canControl--;
		
		clickedObj = null;
		touchDistance = 0;
		dragging = false;
	}
	
	public void SetVars()
	{
		ResetVars();
		
		
		// Equals Screen.width * swipeScreenLimitRelative / 480, rounded. With a 960-pixel-wide
		// screen and a relative value of 10, the limit is 20 pixels. A relative value of 0 gives a
		// limit of 0, so any movement counts as a drag.
		swipeScreenLimit = Mathf.RoundToInt(Screen.width * 1f/(480f / (swipeScreenLimitRelative * 1f)));
		
		// Scene objects are found by name each time SetVars runs, overwriting any values assigned
		// in the inspector.
		uiRoot = GameObject.Find("UI Root");
		gameplayObj = GameObject.Find("__Gameplay");
		
		localInputPlane = GameObject.Find("LocalInputPlane");
		
		GameObject monsterControllerOBJ = GameObject.Find("__MonsterController");
		// monsterController stays null when __MonsterController is absent.
		if(monsterControllerOBJ)
			monsterController = monsterControllerOBJ.GetComponent( typeof(MonsterController) ) as MonsterController;
		
		limit_Mouth = GameObject.Find("Limit_Mouth");
		limit_Eyes = GameObject.Find("Limit_Eyes_L");
		limit_Eyes_Small = GameObject.Find("Limit_Eyes_S");
		limit_Polyps = GameObject.Find("Limit_Polyps");
		limit_Toes = GameObject.Find("Limit_Toes");
		
		// Each mask is one bit at the layer's index, so the masks combine with bitwise OR.
		int mouthMask = 1 << ((int)Layers.Mouth);
		int eyesMask = 1 << ((int)Layers.Eyes);
		int podestMask = 1 << ((int)Layers.Podest);
		int feetReturnerMask = 1 << ((int)Layers.FeetReturner);
		int animNodeMask = 1 << ((int)Layers.AnimNode);
		int headMask = 1 << ((int)Layers.Head);
		int polypsMask = 1 << ((int)Layers.Polyps);
		int inputBlockerMask = 1 << ((int)Layers.InputBlocker);
		int footSearchMask = 1 << ((int)Layers.FootSearch);
		int mouthCloserMask = 1 << ((int)Layers.MouthCloser);
		int toesMask = 1 << ((int)Layers.Toes);
		int bellyMaskTemp = 1 << ((int)Layers.Belly);
		
		bellyMask = inputBlockerMask | bellyMaskTemp;
		
		bugMask = 1 << ((int)Layers.Bugs);
		guiBugMask = 1 << ((int)Layers.GuiBugs);
		
		
		// All monster parts a gameplay press can pick. Bugs and GuiBugs are left out; they are
		// searched separately in bug-hunt mode and in the storage menu.
		rCastMask = mouthMask | eyesMask | podestMask | feetReturnerMask | animNodeMask | headMask | polypsMask | inputBlockerMask | footSearchMask | toesMask | mouthCloserMask | bellyMask;
		
		// inputMask is the drag plane that held drags raycast against; localInputMask is the plane
		// moved onto polyps and toes.
		inputMask = 1 << ((int)Layers.InputPln);
		localInputMask = 1 << ((int)Layers.LocalInput);
		
		// The Input controller innately shouldn't be active.
		clickedObj = null;
		touchDistance = 0;
	}
	
	public void InputReady()
	{
		// Raises the lock count lowered by ResetVars and re-enables hold and release handling.
		Statics.canControl++;
		ignoreInputHoldAndRelease = false;
	}
	
	public void BreakInput()
	{
		// Ends the current press at once by running the matching release handler at the mouse
		// position, then drops hold and release events until the next press.
		ignoreInputHoldAndRelease = true;
		
		if(!Statics.atBugsMenu)
			OnClickRelease(Input.mousePosition);
		else
			OnClickReleaseStorage(Input.mousePosition);
	}
	
	public void OnApplicationPause(bool paused)
	{
		// Forcing a release on pause keeps a held node or bug chain from staying grabbed across
		// the pause.
		if(paused) BreakInput();
	}
	
	public void Update ()
	{
		// Touch events are handled first; the checks below then cancel any sequence whenever input
		// is disabled or Statics.canControl is not zero.
		DoTouches();
		
		// With a clicked object, the object and the chain are dropped and the method returns. The
		// second check covers the same condition when nothing was clicked, so both paths clear the
		// sequence flag and connectedBugs.
		if(!Statics.inputEnabled || Statics.canControl != 0)
		{
			if (clickedObj != null)
			{
				clickedObj = null;
				clickSequenceInProgress = false;
				connectedBugs.Clear();
				return;
			}
		}
		
		if(!Statics.inputEnabled || Statics.canControl != 0)
		{
			clickSequenceInProgress = false;
			connectedBugs.Clear();
		}
	}
	
	/// <summary>
	/// Mouse version of DoTouches: button down maps to a press, held to a hold and up to a release.
	/// They are checked in that order, so one frame triggers at most one handler.
	/// </summary>
	public void DoClicks()
	{
		// A press goes to gameplay only when NGUI reports the pointer over its fall-through
		// object, that is, over no widget; over a widget it only marks clickedAtGUI.
		if(Input.GetMouseButtonDown(0) && Statics.inputEnabled && Statics.canControl == 0)
		{
			if( !Statics.atBugsMenu && UICamera.hoveredObject == UICamera.fallThrough)
				OnClickDown(Input.mousePosition);
			else if(Statics.atBugsMenu)
				OnClickDownStorage(Input.mousePosition);
			else if( !Statics.atBugsMenu && UICamera.isOverUI)
				clickedAtGUI = true;
			
		}
		else if(Input.GetMouseButton(0) && !ignoreInputHoldAndRelease && Statics.inputEnabled && Statics.canControl == 0)
		{
			if(!Statics.atBugsMenu && !clickedAtGUI)
				OnClickHeld(Input.mousePosition);
			else if(Statics.atBugsMenu)
				OnClickHeldStorage(Input.mousePosition);
		}
		else if(Input.GetMouseButtonUp(0) && !ignoreInputHoldAndRelease)
		{
			if(!Statics.atBugsMenu)
				OnClickRelease(Input.mousePosition);
			else
				OnClickReleaseStorage(Input.mousePosition);
		}
	}
	
	public void DoTouches()
	{
		// Only the first touch is read; other fingers are ignored.
		if (Input.touchCount > 0)
		{
			Touch ourTouch = Input.GetTouch(0);
			switch(ourTouch.phase)
			{
				case TouchPhase.Began:
					// Same routing as a mouse press. A touch that begins over a widget sets
					// clickedAtGUI, so the following Stationary and Moved phases skip gameplay
					// holds.
					if( !Statics.atBugsMenu && UICamera.hoveredObject == UICamera.fallThrough)
					{
						if(Statics.inputEnabled && Statics.canControl == 0)
							OnClickDown(ourTouch.position);
					}
					else if(Statics.atBugsMenu)
					{
						if(Statics.inputEnabled && Statics.canControl == 0)
							OnClickDownStorage(ourTouch.position);
					}
					else if( !Statics.atBugsMenu && UICamera.isOverUI)
					{
						if(Statics.inputEnabled && Statics.canControl == 0)
							clickedAtGUI = true;
					}
				break;
				// Stationary and Moved both map to a hold, so the hold handlers also run on frames
				// without movement, where frameMovement is zero.
				case TouchPhase.Stationary:
					if(!ignoreInputHoldAndRelease)
						if(!Statics.atBugsMenu && !clickedAtGUI)
						{
							if(Statics.inputEnabled && Statics.canControl == 0)
								OnClickHeld(ourTouch.position);
						}
						else if(Statics.atBugsMenu)
						{
							if(Statics.inputEnabled && Statics.canControl == 0)
								OnClickHeldStorage(ourTouch.position);
						}
				break;
				case TouchPhase.Moved:
					if(!ignoreInputHoldAndRelease)
						if(!Statics.atBugsMenu && !clickedAtGUI)
						{
							if(Statics.inputEnabled && Statics.canControl == 0)
								OnClickHeld(ourTouch.position);
						}
						else if(Statics.atBugsMenu)
						{
							if(Statics.inputEnabled && Statics.canControl == 0)
								OnClickHeldStorage(ourTouch.position);
						}
				break;
				case TouchPhase.Ended:
					if(!ignoreInputHoldAndRelease)
					{
						if(!Statics.atBugsMenu)
							OnClickRelease(ourTouch.position);
						else
							OnClickReleaseStorage(ourTouch.position);
					}
				break;
				// A cancelled touch calls no handler here.
				case TouchPhase.Canceled:
				break;
			}
		}
	}
	
	// Normal gameplay clicks
	
	public void OnClickDown(Vector2 clickedAt)
	{
		// Resetting heldMagnitudeLastTime lets OnClickRelease tell a press with no hold apart from
		// a real drag.
		heldMagnitudeLastTime = 0;
		moveRegistered = false;
		
		// touchDebug collects a text trace of the sequence, shown in debugLabel on release when a
		// label is assigned.
		touchDebug = "clickdown at: " + clickedAt.x + ", " + clickedAt.y;
		
		clickStartAt = new Vector2(clickedAt.x, clickedAt.y);
		
		ignoreInputHoldAndRelease = false;
		
		// Without a main camera nothing is picked, and clickSequenceInProgress keeps its previous
		// value.
		if(!Camera.main)
			return;
		
		clickSequenceInProgress = true;
		
		screenHeldLastTimeAt = clickedAt;
		
		dragging = false;
		clickedObj = null;
		clickStartPos = clickedAt;
		Statics.dragTriggered = false;
		
		Vector3 nodeOffset = new Vector3();
		Vector3 nodeOffsetXY = new Vector3();
		
		
		Ray ray = Camera.main.ScreenPointToRay(clickedAt);
		
		int effectiveMask = 0;
		
		// Outside bug-hunt mode a thin ray picks monster parts. In bug-hunt mode a sphere of
		// radius 0.3 is cast against the Bugs layer, which makes small bugs easier to hit.
		if(Statics.bugHunt == 0)
		{
			effectiveMask = rCastMask;
			
			if (Physics.Raycast(ray, out hit, 100, effectiveMask) )
			{
				touchDistance = 0;
				clickedObj = hit.collider.gameObject;
			}
		}
		else
		{
			effectiveMask = bugMask;
			
			if (Physics.SphereCast(ray, .3f, out hit, 100, effectiveMask) )
			{
				touchDistance = 0;
				// A hit on a BugCollider is redirected to its myBug object; if myBug is null,
				// clickedObj stays null.
				if(hit.collider.gameObject.GetComponent(typeof(BugCollider)) as BugCollider)
				{
					if((hit.collider.gameObject.GetComponent(typeof(BugCollider)) as BugCollider).myBug)
						clickedObj = (hit.collider.gameObject.GetComponent(typeof(BugCollider)) as BugCollider).myBug;
				}
				else
				{
					clickedObj = hit.collider.gameObject;
				}
			}
		}
		
		// Pressing an animation node during the laugh stops the laugh and ends the press at once
		// through BreakInput, instead of grabbing the node.
		if(Statics.playingLaughAnimation && clickedObj != null && clickedObj.layer == (int)Layers.AnimNode)
		{
			Statics.stopFullAnimation = true;
			clickedObj = null;
			
			BreakInput();
			Statics.pauseBehaviours = false;
		}
		else
		{
			
			if(clickedObj != null)
			{
				// MonsterController is told about every pick before any of the per-layer handling
				// below.
				monsterController.Clicked(clickedObj);
			}
			
			// Eye, mouth, foot-search and head presses also stop the laugh but, unlike an
			// animation node, are still handled as normal presses.
			if(Statics.playingLaughAnimation && clickedObj != null)
			{
				if(clickedObj.layer == (int)Layers.Eyes)
				Statics.stopFullAnimation = true;
				else if(clickedObj.layer == (int)Layers.Mouth)
					Statics.stopFullAnimation = true;
				else if(clickedObj.layer == (int)Layers.FootSearch || clickedObj.layer == (int)Layers.Head)
					Statics.stopFullAnimation = true;
			}
			
			if(clickedObj != null)
			{
				// When the drag plane's collider is enabled, the plane is moved to the picked
				// object's depth so drag raycasts meet it there; OnClickRelease puts its z back to
				// 0.
				if(gameplayObj.collider.enabled)
				{
					Vector3 tempVecInput = gameplayObj.transform.position;
					tempVecInput.z = clickedObj.transform.position.z;
					gameplayObj.transform.position = tempVecInput;
				}
				
				// Mouth node: the limiter is placed at the node's XY and the drag plane's depth,
				// then turned so its right axis points from the node toward the plane's centre in
				// XY.
				if(clickedObj.layer == (int)Layers.Mouth)
				{
					clickedObjInitPos = clickedObj.transform.position;
					limiter = limit_Mouth;
					limit_Mouth.collider.enabled = true;
					
					Vector3 tempVecInput = limit_Mouth.transform.position;
					tempVecInput.x= clickedObj.transform.position.x;
					limit_Mouth.transform.position = tempVecInput;
	
					Vector3 tempVecInput2 = limit_Mouth.transform.position;
					tempVecInput2.y= clickedObj.transform.position.y;
					limit_Mouth.transform.position = tempVecInput2;
					
					
					Vector3 tempVecInput3 = limit_Mouth.transform.position;
					tempVecInput3.z= gameplayObj.transform.position.z;
					limit_Mouth.transform.position = tempVecInput3;
					
					nodeOffset = (clickedObj.transform.position - gameplayObj.transform.position);
					nodeOffsetXY = new Vector3(nodeOffset.x, nodeOffset.y, 0);
					limit_Mouth.transform.right = -nodeOffsetXY.normalized;
						
					Statics.clickedNode = true;
					
					clickedIndex = monsterController.lipsNodes.IndexOf(clickedObj.transform);
					originalNodePos = clickedObj.transform.position;
				}
				else if(clickedObj.layer == (int)Layers.Eyes)
				{
					
					// Eye drags use a fixed plane depth of -1.68 instead of the eye's own depth
					// set above.
					if(gameplayObj.collider.enabled)
					{
						Vector3 tempVecGameplay = gameplayObj.transform.position;
						tempVecGameplay.z = -1.68f;
						gameplayObj.transform.position = tempVecGameplay;
					}
					
					
					clickedObjInitPos = clickedObj.transform.position;
					
					limiter = limit_Eyes;
					limit_Eyes.collider.enabled = true;
					// The eye limiter sits 1.5 units above the eye, and its right axis is turned
					// to follow the drag plane's up axis.
					Vector3 tempVecInput = limit_Eyes.transform.position;
					tempVecInput.x = clickedObj.transform.position.x;
					limit_Eyes.transform.position = tempVecInput;
					
					Vector3 tempVecInput2 = limit_Eyes.transform.position;
					tempVecInput2.y = clickedObj.transform.position.y+1.5f;
					limit_Eyes.transform.position = tempVecInput2;
					
					Vector3 tempVecInput3 = limit_Eyes.transform.position;
					tempVecInput3.z = gameplayObj.transform.position.z;
					limit_Eyes.transform.position = tempVecInput3;
					
					limit_Eyes.transform.right = gameplayObj.transform.up;
					
					Statics.clickedNode = true;
					
					clickedIndex = monsterController.eyeScripts.IndexOf( clickedObj.GetComponent(typeof(Eye)) as Eye );
					originalNodePos = clickedObj.transform.position;
				}
				else if(clickedObj.layer == (int)Layers.Polyps || clickedObj.layer == (int)Layers.Toes) //polyps and toes
				{
					// Polyps and toes drag on the local input plane, which is moved to the node;
					// the limiter copies the node's position and the plane's rotation.
					localInputPlane.transform.position = clickedObj.transform.position;
					
					clickedObjInitPos = clickedObj.transform.position;
					
					if(clickedObj.layer == (int)Layers.Polyps)
						limiter = limit_Polyps;
					else if(clickedObj.layer == (int)Layers.Toes)
						limiter = limit_Toes;
					
					limiter.collider.enabled = true;
					
					Vector3 tempVecInput = limiter.transform.position;
					tempVecInput.x = clickedObj.transform.position.x;
					limiter.transform.position = tempVecInput;
					
					Vector3 tempVecInput2 = limiter.transform.position;
					tempVecInput2.y = clickedObj.transform.position.y;
					limiter.transform.position = tempVecInput2;
					
					Vector3 tempVecInput3 = limiter.transform.position;
					tempVecInput3.z = clickedObj.transform.position.z;
					limiter.transform.position = tempVecInput3;
					
					limiter.transform.rotation = localInputPlane.transform.rotation;
					
					if(clickedObj.layer == (int)Layers.Polyps)
					{
						// For polyps the limiter is also spun about its Z axis by the angle
						// between the plane's up axis and the node's backward axis flattened onto
						// the plane. The sign of cross.y picks the turn direction.
						Vector3 targetDirection = ProjectVectorOnPlane(localInputPlane.transform.forward, -clickedObj.transform.forward );
					
						float angle = Vector3.Angle(localInputPlane.transform.up, targetDirection);
	
						Vector3 cross = Vector3.Cross(localInputPlane.transform.up, targetDirection);
	
						Quaternion rot = new Quaternion();
	
						if(cross.y >= 0 )
							rot = Quaternion.Euler(0,0,-angle);
						else
							rot = Quaternion.Euler(0,0,angle);
	
						limiter.transform.rotation = limiter.transform.rotation * rot;
					}
					
					Statics.clickedNode = true;
					
					if(clickedObj.layer == (int)Layers.Polyps)
						clickedIndex = monsterController.polyps.IndexOf(clickedObj.transform);
					else if(clickedObj.layer == (int)Layers.Toes)
						clickedIndex = monsterController.toes.IndexOf(clickedObj.transform);
						
					originalNodePos = clickedObj.transform.position;
				}
				else if(clickedObj.layer == (int)Layers.Bugs)
				{
					(gameplayObj.GetComponent(typeof(HideAndSeek)) as HideAndSeek).BugTapped(clickedObj);
					
					// A tapped bug is passed on to HideAndSeek and not kept as a drag target.
					clickedObj = null;
				}
				else if(clickedObj.layer == (int)Layers.Podest || clickedObj.layer == (int)Layers.FeetReturner)
				{
					// Pressing the podest or feet returner starts camera rotation; later holds
					// feed Statics.CamInputHorizontal.
					Statics.rotateCam = true;
				}
				else if(clickedObj.layer == (int)Layers.AnimNode)
				{
					Statics.animatingNode = true;
				}
				
				// The object is raycast again with the same mask to store its XY start and the
				// hit's XY offset from it; this is skipped while the camera is rotating.
				if(clickedObj && Physics.Raycast(ray, out hit, 100, effectiveMask) && !Statics.rotateCam)
				{
					Vector3 hitObjOffset = hit.point;
					initialHit = new Vector2(hit.point.x, hit.point.y);
					
					initialClickedObjPos = new Vector2(clickedObj.transform.position.x, clickedObj.transform.position.y);
					
					clickedOffset = hit.point - clickedObj.transform.position;
					clickedOffset.z = 0;
				}
			}
		}
	}
	
	public void OnClickHeld(Vector2 holdAt)
	{
		// A hold with no open sequence, for example after Update cleared it, starts a new one
		// against the belly mask instead, outside bug-hunt mode.
		if(clickSequenceInProgress)
		{
			moveRegistered = true;
			// frameMovement is the finger's movement since the last hold; heldMagnitude is the
			// total since the press.
			Vector2 frameMovement = (holdAt-screenHeldLastTimeAt);
			
			screenHeldLastTimeAt = holdAt;
			
			Vector2 heldMagnitude = holdAt - clickStartPos;
			
			float heldDistance = heldMagnitude.magnitude;
			heldMagnitudeLastTime = heldDistance;
			
			// The press becomes a drag once it moves more than swipeScreenLimit pixels from its
			// start. At that moment CheckHorizontalSwipe may swap a clicked object for camera
			// rotation.
			if(heldDistance > swipeScreenLimit && !dragging)
			{
				dragging = true;
				
				if(clickedObj != null)
					CheckHorizontalSwipe(Mathf.Abs(heldMagnitude.x), Mathf.Abs(heldMagnitude.y));
			}
			
			// Mouth and eye drags: the drag plane's collider is on, and the target is found on the
			// input layer and held to the limiter.
			if(clickedObj != null && Statics.clickedNode && gameplayObj.collider.enabled)
			{
				Ray ray = Camera.main.ScreenPointToRay(holdAt);
				
				if (Physics.Raycast(ray, out hit, 100, inputMask) && dragging)
				{
					
					// ourMagnitude is the XY world distance from the node's press position to the
					// finger's hit. For example, a node at (0,0) and a hit at (0.3,0.4) give 0.5.
					float ourMagnitude = (initialClickedObjPos - new Vector2(hit.point.x, hit.point.y)).magnitude;
					
					Vector3 tempVecInput = hit.point;
					tempVecInput.z = gameplayObj.transform.position.z;
					hit.point = tempVecInput;
					
					// A hit on an object tagged Limit is used directly as the drag target.
					if(hit.collider.gameObject.tag == "Limit")
					{
						if(clickedObj.layer == (int)Layers.Mouth)// mouth left/right
						{
							Vector3 tempVecInput2 = gameplayObj.transform.position;
							// Dragging the mouth lowers the z of the drag plane and the limiter by
							// the drag distance from the node's press depth, so the plane's depth
							// follows how far the node is pulled.
							tempVecInput2.z = originalNodePos.z - ourMagnitude;
							gameplayObj.transform.position = tempVecInput2;
							
							
							Vector3 tempVecInput3 = limiter.transform.position;
							tempVecInput3.z = originalNodePos.z - ourMagnitude;
							limiter.transform.position = tempVecInput3;
							
							Vector3 tempVecInput4 = hit.point;
							tempVecInput4.z = gameplayObj.transform.position.z;
							hit.point = tempVecInput4;
						}
						else if(clickedObj.layer == (int)Layers.Eyes)// eyes up/down
						{
							// For eyes, originalNodePos is replaced by the limiter's position each
							// frame, so DragNode receives the limiter as its reference point.
							Vector3 tempVecInput3 = limiter.transform.position;
							tempVecInput3.z = gameplayObj.transform.position.z;
							limiter.transform.position = tempVecInput3;
							
							originalNodePos = limiter.transform.position;
						}
						// The target's z is lowered by ourMagnitude times toFrontModifier; with a
						// magnitude of 0.5 and a modifier of 2, it moves 1 unit in z.
						monsterController.DragNode(clickedObj, clickedIndex, originalNodePos, hit.point - new Vector3(0,0, ourMagnitude * toFrontModifier), ourMagnitude, heldMagnitude);
					}
					else
					{
						// When the hit object is not tagged Limit, a ray is cast from the hit back
						// toward the limiter's centre at the plane's depth. The point where that
						// ray meets the input layer replaces the hit.
						Vector3 limiterPoint = new Vector3(limiter.transform.position.x, limiter.transform.position.y, gameplayObj.transform.position.z);
						Vector3 fromLimiter = hit.point - limiterPoint;
						
						Ray rayToLimiter = new Ray(hit.point - new Vector3(0,0,0), -fromLimiter);
						
						if (Physics.Raycast(rayToLimiter, out hit, 100, inputMask))
						{
							Vector3 tempVecInput3 = hit.point;
							tempVecInput3.z = gameplayObj.transform.position.z;
							hit.point = tempVecInput3;
							
							ourMagnitude = (initialClickedObjPos - new Vector2(hit.point.x, hit.point.y)).magnitude;
						
							if(clickedObj.layer == (int)Layers.Mouth)// mouth left/right
							{
								Vector3 tempVecInput4 = gameplayObj.transform.position;
								tempVecInput4.z = originalNodePos.z - ourMagnitude;
								gameplayObj.transform.position = tempVecInput4;
								
								Vector3 tempVecInput5 = limiter.transform.position;
								tempVecInput5.z = originalNodePos.z - ourMagnitude;
								limiter.transform.position = tempVecInput5;
							}
							else if(clickedObj.layer == (int)Layers.Eyes)// eyes up/down
							{
								Vector3 tempVecInput4 = limiter.transform.position;
								tempVecInput4.z = gameplayObj.transform.position.z;
								limiter.transform.position = tempVecInput4;
								
								originalNodePos = limiter.transform.position;
							}
							
							monsterController.DragNode(clickedObj, clickedIndex, originalNodePos, hit.point - new Vector3(0,0, ourMagnitude * toFrontModifier), ourMagnitude, heldMagnitude);
						}
					}
				}
			}
			else if(clickedObj != null && Statics.clickedNode && !gameplayObj.collider.enabled)
			{
				Ray ray = Camera.main.ScreenPointToRay(holdAt);
				
				if(dragging)
				{
					float ourMagnitude = 0;
					
					if (Physics.Raycast(ray, out hit, 100, inputMask))
					{
						ourMagnitude = (initialClickedObjPos - new Vector2(hit.point.x, hit.point.y)).magnitude;
						
						monsterController.DragNode(clickedObj, clickedIndex, originalNodePos, hit.point, ourMagnitude, heldMagnitude);
					}
					else if(Physics.Raycast(ray, out hit, 100, localInputMask))
					{
						ourMagnitude = (initialClickedObjPos - new Vector2(hit.point.x, hit.point.y)).magnitude;
						
						
						
						Vector3 limiterPoint = new Vector3(limiter.transform.position.x, limiter.transform.position.y, limiter.transform.position.z);
						Vector3 fromLimiter = hit.point - limiterPoint;
						
						Ray rayToLimiter = new Ray(hit.point, -fromLimiter);
						
						if (Physics.Raycast(rayToLimiter, out hit, 100, inputMask))
						{
							ourMagnitude = (initialClickedObjPos - new Vector2(hit.point.x, hit.point.y)).magnitude;
							
							monsterController.DragNode(clickedObj, clickedIndex, originalNodePos, hit.point, ourMagnitude, heldMagnitude);
						}
					}
				
				}
				
			}
			else if(clickedObj != null && dragging && Statics.animatingNode)//animating node
			{
				// Dragging the tongue downward (screen y decreasing) hands the press to the
				// nearest lips node instead of animating the tongue.
				if(clickedObj.tag == "Tongue")
				{
					
					if(heldMagnitude.y < 0) //okay, the part below is real hacky... But so it goes.
					{
						// hit.point here is whatever the most recent raycast left in hit.
						DragClosestLipsNode(hit.point);
						
						Statics.animatingNode = false;
						
					}
					else
						monsterController.AnimateNode( clickedObj.GetComponent(typeof(AnimatedNode)) as AnimatedNode, ((1f/Screen.width) * 1) * frameMovement.y );
				}
				else
				{
					// Animation nodes move by vertical finger movement as a fraction of screen
					// width: 20 pixels up on a 1000-pixel-wide screen gives 0.02.
					monsterController.AnimateNode( clickedObj.GetComponent(typeof(AnimatedNode)) as AnimatedNode, ((1f/Screen.width) * 1) * frameMovement.y );
				}
			}
			else if(clickedObj != null && dragging && clickedObj.layer == (int)Layers.MouthCloser)
				DragClosestLipsNode(hit.point);
			else if(clickedObj != null && dragging && clickedObj.layer == (int)Layers.Belly && !Statics.playingLaughAnimation)
			{
				monsterController.DoLaugh();
			}
			else if(Statics.rotateCam)
			{
				// Camera speed is the horizontal movement as a share of screen width, raised by
				// half above 0.1 and then clamped. For example, 150 pixels on a 1000-pixel-wide
				// screen gives 0.15, raised to 0.225 and clamped to 0.15 with the default maximum.
				float inputHor = ((1f/Screen.width) * 1) * frameMovement.x;
				
				if(Mathf.Abs(inputHor) > 0.1f)
					inputHor = inputHor + inputHor * 0.5f;
				
				inputHor = Mathf.Clamp(inputHor, -maximumSwipeSpeed, maximumSwipeSpeed);
				
				Statics.CamInputHorizontal = inputHor;
				
				Statics.camAtDefaultPos = false;
			}
		}
		else if(Statics.bugHunt == 0)
			OnClickCheckBelly(holdAt);
	}
	
	public void OnClickCheckBelly(Vector2 clickedAt)
	{
		// Starts a sequence from a hold when none is open, picking only through bellyMask; a belly
		// hit starts the laugh right away unless one is already playing.
		ignoreInputHoldAndRelease = false;
		
		if(!Camera.main)
			return;
		
		clickSequenceInProgress = true;
		
		screenHeldLastTimeAt = clickedAt;
		
		dragging = false;
		Ray ray = Camera.main.ScreenPointToRay(clickedAt);
		clickedObj = null;
		clickStartPos = clickedAt;
		Statics.dragTriggered = false;
		
		if (Physics.Raycast(ray, out hit, 100, bellyMask) )
		{
			touchDistance = 0;
			clickedObj = hit.collider.gameObject;
			
			monsterController.Clicked(clickedObj);
		}
		
		if(clickedObj != null)
		{
			if(gameplayObj.collider.enabled)
			{
				Vector3 tempVecInput = gameplayObj.transform.position;
				tempVecInput.z = clickedObj.transform.position.z;
				gameplayObj.transform.position = tempVecInput;
			}
			
			if(clickedObj.layer == (int)Layers.Belly && !Statics.playingLaughAnimation)
				monsterController.DoLaugh();
		}
	}
	
	public void OnClickRelease(Vector2 releasedAt)
	{
		// Both flags are cleared on every release, even one with no open sequence.
		Statics.draggingBug = false;
		clickedAtGUI = false;
		
		if(clickSequenceInProgress)
		{
			touchDebug += "\n" + "released!";
			
			// rotateSign is +1 when the finger ended left of where it started and -1 when it ended
			// right; Mathf.Sign returns 1 for zero.
			int rotateSign = (int)Mathf.Sign(clickStartPos.x - releasedAt.x);
			 
			// A quick flick with no held frame in between still turns the camera, but only if the
			// whole swipe is more than three times the drag threshold; the momentum then starts
			// once, below, as rotateCam is set.
			if(!dragging || heldMagnitudeLastTime == 0)
			{
				Vector2 heldMagnitude = releasedAt - clickStartPos;
				
				float heldDistance = heldMagnitude.magnitude;
				
				touchDebug += "\n" + "screenDragDistance " + heldDistance;
				
				if(heldDistance > swipeScreenLimit*3)
				{
					CheckHorizontalSwipe(Mathf.Abs(heldMagnitude.x), Mathf.Abs(heldMagnitude.y));
					if(Statics.rotateCam == false && horiSwipeIsTooLarge)
					{
						Statics.rotateCam = true;
						
						// With no speed from holds, the flick sets a starting speed of 0.15
						// against rotateSign, so a rightward flick gives +0.15.
						if(Statics.CamInputHorizontal == 0) Statics.CamInputHorizontal -= rotateSign * 0.15f;
					}
				}
			}
			
			// Total swipe length as a fraction of screen width, passed to ReleaseNode; for
			// example, 300 pixels on a 1000-pixel-wide screen gives 0.3.
			float dragMagnitude = ((releasedAt - clickStartPos).magnitude) / ((Screen.width * 1f));
			
			// Any release while the camera is rotating starts the momentum coroutine, which slows
			// Statics.CamInputHorizontal to zero and then clears rotateCam.
			if(Statics.rotateCam)
			{
				if(horiSwipeIsTooLarge)
				{
					Statics.rotateCam = true;
					
					touchDebug += "\n" + "CamInputHorizontal "  + Statics.CamInputHorizontal;
					
					if(Statics.CamInputHorizontal == 0) Statics.CamInputHorizontal -= rotateSign * 0.15f;
					
					StartCoroutine(DoTheCameraMomentum(rotateSign));
				}
				else
				{
					StartCoroutine(DoTheCameraMomentum(rotateSign));
				}
				
				// A camera rotation during a tutorial completes whichever tutorial panel is
				// current.
				if(Statics.tutorialActive)
				{
					
					GUI_AllTutorials aTut = GameObject.Find("Panel_Tutorial").GetComponent(typeof(GUI_AllTutorials)) as GUI_AllTutorials;
					
					if(aTut.currentTut == aTut.tutMain)
						(GameObject.Find("__Gameplay").GetComponent(typeof(TutorialManager)) as TutorialManager).DoneTrunkTut();
					else if(aTut.currentTut == aTut.tutFootL)
						(GameObject.Find("__Gameplay").GetComponent(typeof(TutorialManager)) as TutorialManager).DoneFootTrunkLTut();
					else if(aTut.currentTut == aTut.tutFootR)
						(GameObject.Find("__Gameplay").GetComponent(typeof(TutorialManager)) as TutorialManager).DoneFootTrunkRTut();
					else if(aTut.currentTut == aTut.tutHead)
						(GameObject.Find("__Gameplay").GetComponent(typeof(TutorialManager)) as TutorialManager).DoneHeadRotTut();
					
				}
			}
			
			if(debugLabel)
				debugLabel.text = touchDebug;
			
			
			if(clickedObj != null && Statics.clickedNode)
			{
				monsterController.ReleaseNode(clickedObj, dragging, dragMagnitude);
				
				// Releasing a dragged node disables all limiter colliders, whichever one was in
				// use.
				limit_Mouth.collider.enabled = false;
				limit_Eyes.collider.enabled = false;
				limit_Eyes_Small.collider.enabled = false;
				limit_Polyps.collider.enabled = false;
				limit_Toes.collider.enabled = false;
				
				Statics.clickedNode = false;
			}
			
			if(clickedObj != null && Statics.animatingNode)
			{
				monsterController.ReleaseNode(clickedObj, dragging, dragMagnitude);
			}
			
			// After the node release, the picked layer may switch the search mode. Head enters
			// head search, taps on the podest or feet returner leave head or feet search, and foot
			// search toggles feet search.
			if(clickedObj != null && clickedObj.layer == (int)Layers.Head) // head search
			{
				StartCoroutine(monsterController.GoToHeadSearch() );
			}
			else if(clickedObj != null && !dragging && clickedObj.layer == (int)Layers.Podest && Statics.headSearchMode == true) //mouth search
			{
				// Statics.canExitPolyps must be zero to leave head search this way.
				if(Statics.canExitPolyps == 0)
					StartCoroutine(monsterController.GoToDefaultSearch(true));
			}
			else if(clickedObj != null && !dragging && clickedObj.layer == (int)Layers.FeetReturner && Statics.feetSearchMode == true)
			{
				StartCoroutine(monsterController.GoToDefaultSearch(true) );
			}
			else if(clickedObj != null && clickedObj.layer == (int)Layers.FootSearch) // feet search
			{
				if(!Statics.feetSearchMode)
					StartCoroutine( monsterController.GoToFootSearch( clickedObj.GetComponent(typeof(FootInfo)) as FootInfo ) );
				else
					StartCoroutine(monsterController.GoToDefaultSearch(true) );
			}
			else if(clickedObj != null && clickedObj.layer == (int)Layers.MouthCloser) // lipstouch
			{
				
				monsterController.ReleaseNode(clickedObj, dragging, dragMagnitude);

			}
			else if(clickedObj != null && !dragging && clickedObj.layer == (int)Layers.Belly && !Statics.playingLaughAnimation)
			{
				monsterController.DoLaugh();
			}
			
			// The drag plane's z returns to 0 at the end of every open sequence.
			Vector3 tempVecInput = gameplayObj.transform.position;
			tempVecInput.z = 0;
			gameplayObj.transform.position = tempVecInput;
			
			dragging = false;
		}
		
		clickSequenceInProgress = false;
	}
	
	/// <summary>
	/// direction is the release's rotateSign. Each frame the speed moves toward zero by deltaTime *
	/// camSlowdownSpeed and is clamped so it cannot cross zero; a speed of the opposite sign
	/// becomes zero on the first frame. From 0.15 with the default 0.4, the stop takes about 0.375
	/// seconds.
	/// </summary>
	public IEnumerator DoTheCameraMomentum(int direction)
	{
		touchDebug += "\n" + "DoTheCameraMomentum " + Statics.CamInputHorizontal;
		touchDebug += "\n" + "Statics.rotateCam " + Statics.rotateCam;
		touchDebug += "\n";
		
		
		// The loop also ends early if another step clears Statics.rotateCam.
		while(Statics.rotateCam && Mathf.Abs(Statics.CamInputHorizontal) > 0)
		{
			
			Statics.CamInputHorizontal += Time.deltaTime * camSlowdownSpeed * direction;
			
			if(direction == -1)
				Statics.CamInputHorizontal = Mathf.Clamp(Statics.CamInputHorizontal, 0, maximumSwipeSpeed);
			else
				Statics.CamInputHorizontal = Mathf.Clamp(Statics.CamInputHorizontal, -maximumSwipeSpeed, 0);
				
			touchDebug += "," + Statics.CamInputHorizontal;
			
			yield return null; // Waiting one frame is fucking important
		}
		
		
		if(Statics.rotateCam)
			Statics.rotateCam = false;
	}
	
	
	// Storage menu clicks
	
	public void OnClickDownStorage(Vector2 clickedAt)
	{
		ignoreInputHoldAndRelease = false;
		
		clickSequenceInProgress = true;
		
		screenHeldLastTimeAt = clickedAt;
		
		dragging = false;
		// Storage presses raycast through the NGUI camera against the GuiBugs layer.
		Ray ray = nguiCam.ScreenPointToRay(clickedAt);
		clickedObj = null;
		clickStartPos = clickedAt;
		Statics.dragTriggered = false;
		
		int effectiveMask = guiBugMask;
		
		if (Physics.Raycast(ray, out hit, 100, effectiveMask) )
		{
			touchDistance = 0;
			clickedObj = hit.collider.gameObject;
		}
		
		if(clickedObj != null)
		{
			
			// A chain starts only when none is open; the first bug may have any tag, bombs
			// included.
			if(clickedObj.layer == (int)Layers.GuiBugs && connectedBugs.Count == 0)
			{
				Statics.draggingBug = true;
				
				scrollCollider.enabled = false;
				
				clickedObjInitPos = clickedObj.transform.position;
				
				(clickedObj.GetComponent(typeof(Bug)) as Bug).ConnectActivate(true);
				
				lastConnectedBug = clickedObj.GetComponent(typeof(Bug)) as Bug;
				
				connectedBugs.Add(clickedObj);
				
				// The particle emitter is moved to the finger's XY on the NGUI camera's near
				// plane, keeping its own z.
				Vector3 fingerWorldPos = nguiCam.ScreenToWorldPoint(new Vector3(clickedAt.x, clickedAt.y, nguiCam.nearClipPlane));
				
				fingerParticles.transform.position = new Vector3(fingerWorldPos.x, fingerWorldPos.y, fingerParticles.transform.position.z);
			}
			
			if(clickedObj && Physics.Raycast(ray, out hit, 100, effectiveMask) && !Statics.rotateCam)
			{
				Vector3 hitObjOffset = hit.point;
				initialHit = new Vector2(hit.point.x, hit.point.y);
				
				initialClickedObjPos = new Vector2(clickedObj.transform.position.x, clickedObj.transform.position.y);
				
				clickedOffset = hit.point - clickedObj.transform.position;
				clickedOffset.z = 0;
			}
		}
	}
	
	public void OnClickHeldStorage(Vector2 heldAt)
	{
		// Holds only extend or shorten a chain that a storage press started.
		if(clickSequenceInProgress && Statics.draggingBug)
		{
			if(!fingerParticles.enableEmission)
				fingerParticles.enableEmission = true;
				
			Vector3 fingerWorldPos = nguiCam.ScreenToWorldPoint(new Vector3(heldAt.x, heldAt.y, nguiCam.nearClipPlane));
			
			fingerParticles.transform.position = new Vector3(fingerWorldPos.x, fingerWorldPos.y, fingerParticles.transform.position.z);
			
			Ray ray = nguiCam.ScreenPointToRay(heldAt);
			
			int effectiveMask = guiBugMask;
			
			if (Physics.Raycast(ray, out hit, 100, effectiveMask))
			{
				GameObject hittedObj = hit.collider.gameObject;
				
				// A chain cannot grow or shrink past a bomb of any kind at its end, and hovering
				// the chain's end does nothing.
				if(hittedObj != lastConnectedBug.gameObject && lastConnectedBug.gameObject.tag != "Bomb" && lastConnectedBug.gameObject.tag != "BigBomb" && lastConnectedBug.gameObject.tag != "LineBomb" && lastConnectedBug.gameObject.tag != "ColorBomb")
				{
					Bug aBug = hittedObj.GetComponent("Bug") as Bug;
					NeighbourInfo aNeigh = CheckNeighbourhood(aBug, lastConnectedBug);
					
					if(aBug.connectActivated == false)
					{
						// A bug joins when it is not yet connected, is an edge neighbour of the
						// end and is no bomb. It must also share the end's tag, with JokerBug on
						// either side matching any tag.
						if(hittedObj.tag == lastConnectedBug.tag || hittedObj.tag == "JokerBug" || lastConnectedBug.tag == "JokerBug")
						{
							if(hittedObj.tag != "Bomb" && hittedObj.tag != "BigBomb" && hittedObj.tag != "LineBomb" && hittedObj.tag != "ColorBomb" && aNeigh.isNeighbour == true)
							{
								aBug.ConnectActivate(true, lastConnectedBug.gameObject, aNeigh.direction);
								
								lastConnectedBug = aBug;
								
								connectedBugs.Add(hittedObj);
							}
						}
					}
					else if(connectedBugs.Count > 1 && hittedObj == connectedBugs[connectedBugs.Count-2])
					{
						lastConnectedBug.ConnectActivate(false, connectedBugs[connectedBugs.Count-2], 0);
						
						connectedBugs.RemoveAt(connectedBugs.Count-1); // remove the already connected bug, so if we move back we can go again over it
						lastConnectedBug = aBug; // so, the last connected bug is now the one that we are heading to
					}
				}
			}
		}
	}
	
	public void OnClickReleaseStorage(Vector2 releasedAt)
	{
		if(clickSequenceInProgress)
		{
			Statics.draggingBug = false;
			
			clickedAtGUI = false;
			
			// Finger particles stop on every storage release with an open sequence.
			fingerParticles.enableEmission = false;
			
			List<Vector2> collectedPos = new List<Vector2>();
			
			// Two or more bugs are collected by grid position through the GUI_Control component on
			// this same object.
			if(connectedBugs.Count > 1) // MULTIBUG EXPLODE
			{
				foreach(GameObject bug in connectedBugs)
				{
					collectedPos.Add( (bug.GetComponent(typeof(Bug)) as Bug).myPlaceInGrid );
				}
				
				(this.gameObject.GetComponent(typeof(GUI_Control)) as GUI_Control).CollectBugs(collectedPos);
				
			}
			else if(connectedBugs.Count == 1) // SINGLE BUG EXPLOSION.
			{
				Bug aBugScripted = connectedBugs[0].GetComponent(typeof(Bug)) as Bug;
				
				// A single bug acts only if the finger is released over it again: bombs explode by
				// tag, and other bugs just deactivate. Releasing elsewhere deactivates it.
				Ray ray = nguiCam.ScreenPointToRay(releasedAt);
				
				if (Physics.Raycast(ray, out hit, 100, guiBugMask) )
				{
					GameObject hittedObj = hit.collider.gameObject;
					
					if(hittedObj == connectedBugs[0].gameObject)
					{
						if(connectedBugs[0].tag == "Bomb" || connectedBugs[0].tag == "BigBomb")
							aBugScripted.BombExplode();
						else if(connectedBugs[0].tag == "LineBomb")
							aBugScripted.LineBombExplode();
						else if(connectedBugs[0].tag == "ColorBomb")
							aBugScripted.ColorBombExplode();
						else
							aBugScripted.ConnectActivate(false);
					}
					else
						aBugScripted.ConnectActivate(false);
				}
				else
					aBugScripted.ConnectActivate(false);
			}
			
			
			// The scroll view is re-enabled and the chain emptied, whatever the chain's length.
			scrollCollider.enabled = true;
			
			connectedBugs.Clear();
		}
		
		clickSequenceInProgress = false;
	}
	
	/// <summary>
	/// Reports whether two bugs are edge neighbours in the grid (not diagonal) and the angle from
	/// secondBug to firstBug. firstBug one column to the right gives -90, to the left 90, one row
	/// higher in y 0 and one lower 180. Grid positions are truncated to int first.
	/// </summary>
	public NeighbourInfo CheckNeighbourhood(Bug firstBug, Bug secondBug)
	{
		NeighbourInfo aNeighbourInfo = new NeighbourInfo(false, 0);
		
		int firstX = (int)firstBug.myPlaceInGrid.x;
		int firstY = (int)firstBug.myPlaceInGrid.y;
		
		int secondX = (int)secondBug.myPlaceInGrid.x;
		int secondY = (int)secondBug.myPlaceInGrid.y;
		
		if( (firstX == secondX + 1 || firstX == secondX - 1) && firstY == secondY )
			aNeighbourInfo.isNeighbour = true;
		
		if( (firstY == secondY + 1 || firstY == secondY - 1) && firstX == secondX )
			aNeighbourInfo.isNeighbour = true;
		
		if(aNeighbourInfo.isNeighbour)
		{
			if(firstY == secondY)
			{
				if(firstX == secondX + 1)
					aNeighbourInfo.direction = -90;
				else if(firstX == secondX - 1)
					aNeighbourInfo.direction = 90;
			}
			else
			{
				if(firstY == secondY + 1)
					aNeighbourInfo.direction = 0;
				else if(firstY == secondY - 1)
					aNeighbourInfo.direction = 180;
			}
		}
		
		return aNeighbourInfo;
	}
	
	/// <summary>
	/// Decides at drag start whether the drag is a horizontal camera swipe. Bug hunt, an open
	/// mouth, the tongue, polyps and toes return early and leave every flag unchanged.
	/// </summary>
	public void CheckHorizontalSwipe(float horizontalMovement, float verticalMovement)
	{
		if(Statics.bugHunt > 0)
			return;
		
		if(!Statics.mouthClosed)
			return;

		if(clickedObj && clickedObj.tag == "Tongue")
			return;
		
		if(clickedObj)
			if(clickedObj.layer == (int)Layers.Polyps || clickedObj.layer == (int)Layers.Toes)
				return;
		
		// With the default 30 percent, a drag of 200 pixels across and 50 down gives horLimit 60.
		// Since 50 < 60 the drag is horizontal, and 200 > 100 also sets horiSwipeIsTooLarge.
		float horLimit = horizontalMovement/100* horizSwipePercent;
		
		if(verticalMovement < horLimit)
		{
			if(horizontalMovement > 100)
			{
				touchDebug += "\n" + "horiSwipeIsTooLarge";
				horiSwipeIsTooLarge = true;
			}
			else
				horiSwipeIsTooLarge = false;
			
			Statics.animatingNode = false;
			Statics.clickedNode = false;
			// A horizontal swipe drops the picked node so the rest of the drag rotates the camera.
			clickedObj = null;
			Statics.rotateCam = true;
		}
		else
		{
			// A drag that is not horizontal stops camera rotation and zeroes its speed.
			Statics.rotateCam = false;
			Statics.CamInputHorizontal = 0;
		}
	}
	
	/// <summary>
	/// Finds the lips node nearest to hitPoint by squared XY distance and restarts the press on it
	/// through OnClickDown at its screen position. Nodes 100 units or more away are never chosen,
	/// because the start value is 10000.
	/// </summary>
	public void DragClosestLipsNode(Vector3 hitPoint)
	{
		Transform closestNode = null;
		float closestDistance = 10000;
		
		foreach(Transform lipsNode in monsterController.lipsNodes)
		{
			float dist = (new Vector2(hitPoint.x, hitPoint.y) - new Vector2(lipsNode.position.x, lipsNode.position.y)).sqrMagnitude;
			
			if(dist < closestDistance)
			{
				closestDistance = dist;
				closestNode = lipsNode;
			}
		}
		
		Vector3 nodeScreenPos = Camera.main.WorldToScreenPoint(closestNode.position);
		
		OnClickDown(new Vector2(nodeScreenPos.x, nodeScreenPos.y));
	}
	
	/// <summary>
	/// Removes the component of vector along planeNormal; planeNormal must be unit length for the
	/// result to lie in the plane.
	/// </summary>
	public Vector3 ProjectVectorOnPlane(Vector3 planeNormal, Vector3 vector)
	{
		return vector - Vector3.Dot(vector, planeNormal) * planeNormal;
	}
}
