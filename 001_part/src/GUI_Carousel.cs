/*
 * Runs a horizontal NGUI button carousel. Every button in orderedButtons is a child of carrier,
 * laid out one sideBtnsOffset apart around the focused one, and the carrier slides left or right
 * by a slot. Touch input flows from Update through DoTouches into OnClickDown, OnClickHeld and
 * OnClickRelease. A drag moves the carrier directly and ends in SnapCarousel, while a tap or
 * SwipeToNext can start SwipeCarousel. When either animation ends, ResetCarouselPos zeroes the
 * carrier without moving the buttons on screen, and the Set...Items and SetMoreGames methods fill
 * the list by cloning the first button before calling PositionCarousel.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

[System.Serializable]
public class GUI_Carousel : MonoBehaviour
{
	public bool itemCarousel=false;
	public bool swipeEnabled=true;
	public float swipeDeadZoneLeft=0f;
	public float swipeDeadZoneRight=0f;
	/// <summary>
	/// Parent of every button; swipes and snaps change only this transform's local x, and
	/// ResetCarouselPos returns it to 0 after each move.
	/// </summary>
	public Transform carrier;
	public Vector3 centralBtnPos;
	public float sideBtnsOffset;
	public float sideBtnsVerticalOffset;
	public float centralBtnScale;
	public float sideBtnsScale;
	public float centralBtnAlpha;
	public float sideBtnsAlpha;
	public int centralBtnOrder;
	public int sideBtnsOrder;
	/// <summary>
	/// Buttons in left-to-right order: button i is laid out at carrier x (i - focused index) *
	/// sideBtnsOffset. RemoveAt shifts later indices, so the code that deletes entries walks the
	/// list backwards.
	/// </summary>
	public List<GameObject> orderedButtons = new List<GameObject>();
	public int startingButtonIdx;
	public GameObject focusedBtn;
	public UIWidget leftArrow;
	public UIWidget rightArrow;
	/// <summary>
	/// Set by BreakInput so that held and released input is skipped until an accepted OnClickDown
	/// clears it.
	/// </summary>
	bool ignoreInputHoldAndRelease=false;
	Vector2 screenHeldLastTimeAt;
	bool clickSequenceInProgress;
	RaycastHit hit;
	Vector3 initialHit;
	bool swiping;
	/// <summary>
	/// True while the carousel is moving, or for one frame after PokeCarousel.
	/// </summary>
	public bool carouselEngaged=false;
	public AnimationCurve snapCurve;
	/// <summary>
	/// Edge guards filled by OnClickDown, and by SwipeToNext for the right side; each is false when
	/// the focused button is first or last.
	/// </summary>
	bool canGoLeft=true;
	bool canGoRight;
	GameObject uiRoot;
	public float swipeMultiplier=1f;
	/// <summary>
	/// Setting these true makes a running SnapCarousel or SwipeCarousel loop exit on its next
	/// frame; both positioning methods set them before laying out the buttons.
	/// </summary>
	bool stopSnapping=true;
	bool stopSwiping=true;
	bool didRegisterHeld=false;
	bool didClickDownCarousel=false;
	float carrierInitialPos;
	/// <summary>
	/// Carrier x that the running SwipeCarousel loop steps toward; a second swipe during that loop
	/// moves it by one more slot.
	/// </summary>
	float swipeTargetPos;
	bool swipingTo;
	public float swipeSpeed=3f;
	int focusedIndexAtSwipeToStart;
	bool snapping;
	/// <summary>
	/// Signed number of slots that the snap target lies from carrier x 0; it builds up when a new
	/// drag is released during a snap.
	/// </summary>
	int snapAmount=1;
	int focusedIndexAtSnapStart;
	int focusedIndexAtMoveStart;
	public float snapSpeed;
	
	/// <summary>
	/// Special buttons are removed first, so startingButtonIdx already points into the trimmed
	/// list; Start lays out at once, without the coroutine path's one-frame wait.
	/// </summary>
	void Start ()
	{
		SetSpecialButtons();
		PositionCarouselInstant(Mathf.Clamp(startingButtonIdx,0,orderedButtons.Count-1));
	}
	
	/// <summary>
	/// Clamps the index and lays out only when there is at least one button. Unity cannot start
	/// coroutines on an inactive object, so an inactive carousel is laid out immediately instead.
	/// </summary>
	public void PositionCarousel ( int focusIndex  ) 
	{
		focusIndex=Mathf.Clamp(focusIndex,0,orderedButtons.Count-1);
		if (orderedButtons.Count>0)
			if (gameObject.activeInHierarchy)
				StartCoroutine(PositionCarouselCoroutined(focusIndex));
			else
				PositionCarouselInstant(focusIndex);
	}
	
	/// <summary>
	/// Places the focused button at carrier x 0 and the others one offset per index away; e.g. with
	/// offset 100 and focus 2, buttons 0 to 3 go to -200, -100, 0 and 100. All colliders are
	/// switched off, and then only the new focused button's collider is turned back on.
	/// </summary>
	void PositionCarouselInstant ( int focusIndex  ) 
	{
		stopSnapping=true;
		stopSwiping=true;
		
		int buttonIdx=0;
		
		for(buttonIdx=0; buttonIdx<orderedButtons.Count; buttonIdx++)
		{
			float positionX=(buttonIdx-focusIndex)*1f*sideBtnsOffset;
			var positionVal=orderedButtons[buttonIdx].transform.localPosition;
			positionVal.x=positionX;
			orderedButtons[buttonIdx].transform.localPosition=positionVal;
			
		}
		
		DisableBtns();
		FocusBtn(orderedButtons[focusIndex]);
		focusedBtn.collider.enabled=true;
		
		if (gameObject.activeInHierarchy)
			StartCoroutine(PokeCarousel());
	}
	
	IEnumerator PositionCarouselCoroutined ( int focusIndex  ) 
	{
		stopSnapping=true;
		stopSwiping=true;
		// Waiting one frame lets any swipe or snap loop see the stop flags and finish before the
		// buttons are laid out again.
		yield return 0;
		
		int buttonIdx=0;
		
		for(buttonIdx=0; buttonIdx<orderedButtons.Count; buttonIdx++)
		{
			float positionX=(buttonIdx-focusIndex)*1f*sideBtnsOffset;
			var positionVal=orderedButtons[buttonIdx].transform.localPosition;
			positionVal.x=positionX;
			orderedButtons[buttonIdx].transform.localPosition=positionVal;
			
		}
		
		DisableBtns();
		FocusBtn(orderedButtons[focusIndex]);
		focusedBtn.collider.enabled=true;
		
		if (gameObject.activeInHierarchy)
			StartCoroutine(PokeCarousel());
	}
	
	/// <summary>
	/// Removes item buttons whose GUI_ItemSprite amount is zero or below and slides the rest to
	/// close the gap. Statics.GUI_Controllable is lowered on entry and raised on exit, so
	/// OnClickDown rejects presses while this runs if it was 0 before.
	/// </summary>
	IEnumerator RepositionCarousel (  ) 
	{
		Statics.GUI_Controllable--;
		int destroyedAt=-1;
		int itemIdx=0;
		
		// Walking backwards keeps the indices of buttons not yet checked valid after RemoveAt;
		// destroyedAt ends as the lowest removed index.
		for(itemIdx=orderedButtons.Count-1; itemIdx>=0; itemIdx--)
		{
			GameObject orderedButton=orderedButtons[itemIdx];
			if (((GUI_ItemSprite)orderedButton.GetComponent(typeof(GUI_ItemSprite))).amount<=0)
			{
				orderedButtons.RemoveAt(itemIdx);
				Destroy(orderedButton);
				
				destroyedAt=itemIdx;
			}
		}
		
		if (destroyedAt>=0 && orderedButtons.Count>0)
		{
			// Equals the new count only when all removed buttons were at the end; e.g. [A,B,C]
			// losing C gives destroyedAt 2 and count 2, so B is focused and a left swipe moves it
			// into C's former slot.
			if (destroyedAt==orderedButtons.Count)//destroyed last btn in list
			{
				focusedBtn=orderedButtons[destroyedAt-1];
				carouselEngaged=true;
				yield return StartCoroutine(SwipeCarousel("Left"));
			}
			else//destroyed intermediate btn in 
			{
				// Buttons before the gap are detached from the carrier so they stay still while
				// the later ones slide one slot left; e.g. [A,B,C] losing B leaves A in place and
				// moves C into B's slot. ResetCarouselPos reattaches them when the swipe finishes.
				for(itemIdx=0; itemIdx<destroyedAt; itemIdx++)
				{
					orderedButtons[itemIdx].transform.parent=this.transform;
				}
				// focusedBtn is assigned directly rather than through FocusBtn, so the button's
				// focused flag and draw order are not updated here.
				focusedBtn=orderedButtons[destroyedAt];
				carouselEngaged=true;
				yield return StartCoroutine(SwipeCarousel("Right"));
			}
		}
		else if (orderedButtons.Count==0)
		{
			gameObject.SetActive(false);
		}
		
		if (gameObject.activeInHierarchy)
			StartCoroutine(PokeCarousel());
		Statics.GUI_Controllable++;
	}
	
	/// <summary>
	/// Disabling the object stops its coroutines, so snap state is cleared here; otherwise a
	/// leftover snapping flag would make SwipeCarousel do nothing.
	/// </summary>
	void OnEnable ()
	{
		StartCoroutine(PokeCarousel());
		snapAmount=0;
		snapping=false;
	}
	
	/// <summary>
	/// Holds carouselEngaged true for exactly one frame.
	/// </summary>
	IEnumerator PokeCarousel (  ) 
	{
		carouselEngaged=true;
		yield return 0;
		carouselEngaged=false;
	}
	
	void Update ()
	{
		// A single button cannot scroll, so input is not polled for it.
		if(orderedButtons.Count>1)
		{
			DoTouches();
		}
	}
	
	/// <summary>
	/// Starts a press only while Statics.GUI_Controllable is 0. The press counts for the carousel
	/// only if the ray hits this object's own collider within 200 units and the object is tagged
	/// Carousel.
	/// </summary>
	public virtual void OnClickDown ( Vector2 clickedAt  ) 
	{
		didRegisterHeld=false;
		
		if (Statics.GUI_Controllable==0)
		{
			ignoreInputHoldAndRelease=false;
			clickSequenceInProgress=true;
			screenHeldLastTimeAt=clickedAt;
			
			Ray clickedRay=GUI_Control.nGuiCam.ScreenPointToRay(clickedAt);
			
			if (gameObject.collider.Raycast(clickedRay, out hit, 200f) && hit.collider.gameObject.tag=="Carousel")
			{
				if (swipeDeadZoneLeft!=0 || swipeDeadZoneRight!=0)
				{
					float localHitX=transform.InverseTransformPoint(hit.point).x;
					Debug.Log("localHitX: "+localHitX);
					
					// A press strictly between the two dead-zone bounds returns early, which
					// leaves clickSequenceInProgress true but didClickDownCarousel false, so that
					// press can neither drag nor tap-swipe.
					if (localHitX>swipeDeadZoneLeft && localHitX<swipeDeadZoneRight)
					{
						return;
					}
				}
				
				didClickDownCarousel=true;
				initialHit=hit.point;
				
				canGoRight=true;
				canGoLeft=true;
				
				// The edge flags are recomputed from the current focus on each accepted press;
				// with one button both become false.
				int focusedIndex=FocusedIndex();
				
				if (focusedIndex==0)
					canGoLeft=false;
				
				if (focusedIndex==orderedButtons.Count-1)
					canGoRight=false;
			}
		}
	}
	
	/// <summary>
	/// deltaHit is the horizontal world distance from the press point, scaled by swipeMultiplier.
	/// Once it passes 0.05 a drag starts: the buttons lose their colliders, and the carrier's x and
	/// the focused index are stored as the base for MoveCarousel and SnapCarousel. While
	/// SwipeCarousel is animating, no drag starts.
	/// </summary>
	public virtual void OnClickHeld ( Vector2 holdAt  ) 
	{
		didRegisterHeld=true;
		
		if (clickSequenceInProgress && didClickDownCarousel)
		{
			Ray clickedRay=GUI_Control.nGuiCam.ScreenPointToRay(holdAt);
			
			if (gameObject.collider.Raycast(clickedRay, out hit, 200f))
			{
				float deltaHit=(initialHit.x-hit.point.x)*swipeMultiplier;
				
				if (!swiping && !swipingTo && Mathf.Abs(deltaHit)>0.05f)
				{
					// swiping is set even when swipeEnabled is false, so OnClickRelease then takes
					// the snap branch rather than the tap branch.
					swiping=true;
					
					if (swipeEnabled)
					{
						carouselEngaged=true;
			
						DisableBtns();
						carrierInitialPos=carrier.localPosition.x;
						swiping=true;
						focusedIndexAtMoveStart=FocusedIndex();
					}
				}
				
				if (swiping && !swipingTo && swipeEnabled)
					MoveCarousel(deltaHit);
			}
		}
	}
	
	/// <summary>
	/// A release with no earlier held event first runs OnClickHeld at the release point, so a fast
	/// flick still records its distance. A drag ends in SnapCarousel; otherwise a tap over this
	/// object swipes according to where it lands in carrier space.
	/// </summary>
	public virtual void OnClickRelease ( Vector2 releasedAt  ) 
	{
		if (!didRegisterHeld)
			OnClickHeld(releasedAt);
		
		if (clickSequenceInProgress)
		{
			if (swiping)
			{
				swiping=false;
				StartCoroutine(SnapCarousel());
				transform.parent.parent.gameObject.SendMessage("PlayedCarousel",SendMessageOptions.DontRequireReceiver);
			}
			else
			{
				if (didClickDownCarousel && UICamera.hoveredObject==gameObject )
				{
					Ray clickedRay=GUI_Control.nGuiCam.ScreenPointToRay(releasedAt);
					
					if (gameObject.collider.Raycast(clickedRay, out hit, 200f))
					{
						Vector3 localPoint=carrier.InverseTransformPoint(hit.point);
						
						// With sideBtnsOffset 100, a tap above carrier x -30 swipes right, a tap
						// below -80 swipes left, and a tap between the two does not swipe.
						if (localPoint.x>-(sideBtnsOffset*0.3f) && canGoRight)
						{
							carouselEngaged=true;
							StartCoroutine(SwipeCarousel("Right"));
						}
						else if (localPoint.x<-(sideBtnsOffset*0.8f) && canGoLeft)
						{
							carouselEngaged=true;
							StartCoroutine(SwipeCarousel("Left"));
						}
						
						// PlayedCarousel goes to the grandparent for every tap that hits the
						// collider, even when neither threshold started a swipe.
						transform.parent.parent.gameObject.SendMessage("PlayedCarousel",SendMessageOptions.DontRequireReceiver);
					}
				}
			}
		}
		
		// Cleared whatever path ran above, so the next press starts fresh.
		didClickDownCarousel=false;
		clickSequenceInProgress=false;
		swiping=false;
	}
	
	/// <summary>
	/// Sets the carrier relative to its x at drag start, limited to one slot either way: with
	/// offset 100 and start 0, a deltaHit of 0.4 gives x -40, and any value past 1 gives -100.
	/// </summary>
	public virtual void MoveCarousel ( float swipeDistance  ) 
	{
		swipeDistance=Mathf.Clamp(swipeDistance, -1f,1f);
		
		float desiredPosition=carrierInitialPos-(swipeDistance*sideBtnsOffset);
		var positionVal=carrier.localPosition;

		positionVal.x=desiredPosition;
		carrier.localPosition=positionVal;		
		
	}

	/// <summary>
	/// Starts a right swipe from code; the focused button's collider is switched off first so it
	/// cannot be tapped while moving.
	/// </summary>
	public virtual void SwipeToNext ()
	{
		canGoRight=true;
		int focusedIndex=FocusedIndex();
		
		if (focusedIndex==orderedButtons.Count-1)
			canGoRight=false;
		
		if (canGoRight)
		{
			orderedButtons[focusedIndex].collider.enabled=false;
			carouselEngaged=true;
			StartCoroutine(SwipeCarousel("Right"));
		}
	}
	
	/// <summary>
	/// Animates the carrier one slot: "Left" moves it by +sideBtnsOffset and "Right" by
	/// -sideBtnsOffset, at swipeSpeed local units per second. Any other string gives direction 0,
	/// and nothing happens while a snap is running.
	/// </summary>
	public virtual IEnumerator SwipeCarousel ( string to  ) 
	{
		stopSwiping=false;
		
		// Any swipe on a carousel that has a GUI_ItemCarouselTut marks the item-select tutorial
		// done while its stat is still 0.
		if (UberManager.stats[(int)Stat.doneItemSelectTut]==0 && gameObject.GetComponent(typeof(GUI_ItemCarouselTut)))
		{
			((GUI_ItemCarouselTut)gameObject.GetComponent(typeof(GUI_ItemCarouselTut))).DoneSelectTut();
		}
		
		if (!snapping)
		{
			int swipeDir=0;
			
			if (to=="Left")
				swipeDir=1;
			else if (to=="Right")
				swipeDir=-1;
			
			// A swipe requested during another one only moves the shared target a further slot,
			// clamped to the buttons around the first swipe's focus; e.g. 5 buttons, start index 1
			// and offset 100 give the range -300 to 100. The earlier call's loop then follows the
			// new target.
			if (swipingTo)
			{
				swipeTargetPos=swipeTargetPos+sideBtnsOffset*swipeDir;
				swipeTargetPos=Mathf.Clamp(swipeTargetPos, -sideBtnsOffset*(orderedButtons.Count-(focusedIndexAtSwipeToStart+1)),sideBtnsOffset*focusedIndexAtSwipeToStart);
			}
			else
			{
				swipingTo=true;
				focusedIndexAtSwipeToStart=FocusedIndex();
				swipeTargetPos=sideBtnsOffset*swipeDir;

				float initialPosition=carrier.localPosition.x;
				
				float lerp=0;
			
				// Ends when the target is reached exactly, a snap starts, or stopSwiping is set by
				// a positioning method.
				while(!snapping && carrier.localPosition.x!=swipeTargetPos && !stopSwiping)
				{	
					lerp+=Time.deltaTime*swipeSpeed;
					lerp=Mathf.Clamp(lerp,0f,1f);
					
					var steppedPos=carrier.localPosition;
					// Moves a fixed step each frame; the clamp below stops the carrier at the
					// target instead of letting it overshoot.
					steppedPos.x=carrier.localPosition.x+Time.deltaTime*swipeDir*swipeSpeed;
					carrier.localPosition=steppedPos;
					
					if (swipeDir<0)
					{
						var clampedPos=carrier.localPosition;
						clampedPos.x=Mathf.Clamp(carrier.localPosition.x,swipeTargetPos,carrier.localPosition.x);
						carrier.localPosition=clampedPos;
						
					}
					else if (swipeDir>0)
					{
						var clampedPos=carrier.localPosition;
						clampedPos.x=Mathf.Clamp(carrier.localPosition.x,carrier.localPosition.x,swipeTargetPos);
						carrier.localPosition=clampedPos;
						
					}
					
					yield return 0;
				}
				
				// If a snap took over, that snap resets the carrier when it ends.
				if (!snapping)
				{
					ResetCarouselPos();
					carouselEngaged=false;
				}
				swipingTo=false;
			}
		}
	}
	
	/// <summary>
	/// Settles the carrier on a whole slot after a drag. The sign of carrier x minus its drag-start
	/// x picks one slot; Mathf.Sign returns 1 for 0, so an unmoved carrier counts as a positive
	/// move.
	/// </summary>
	public virtual IEnumerator SnapCarousel (  ) 
	{
		stopSnapping=false;
		if (UberManager.stats[(int)Stat.doneItemSelectTut]==0 && gameObject.GetComponent(typeof(GUI_ItemCarouselTut)))
		{
			((GUI_ItemCarouselTut)gameObject.GetComponent(typeof(GUI_ItemCarouselTut))).DoneSelectTut();
		}
		
		int relevantFocusedIndex=0;
		// Released again while an earlier snap is still running: the new drag adds a slot to the
		// pending amount and keeps the index from the first snap.
		if (snapping)
		{
			snapAmount+=(int)(1*Mathf.Sign(carrier.localPosition.x-carrierInitialPos));
			relevantFocusedIndex=focusedIndexAtSnapStart;
		}
		else
		{
			focusedIndexAtSnapStart=FocusedIndex();
			relevantFocusedIndex=focusedIndexAtMoveStart;
			snapAmount=0+(int)(1*Mathf.Sign(carrier.localPosition.x-carrierInitialPos));
		}
		
		// Limits the snap to buttons that exist; e.g. with 4 buttons and focus 0 the range is -3
		// to 0, so a positive drag from the first button resolves to 0.
		snapAmount=Mathf.Clamp(snapAmount,-(orderedButtons.Count-1-relevantFocusedIndex),relevantFocusedIndex);
		float targetPos=0f;
		int lerpDir=0;
		targetPos=sideBtnsOffset*snapAmount;
		
		// A drag ending within a seventh of a slot of x 0 (e.g. under 10 with offset 70), or
		// pushed past an end, returns to 0 on a first snap; during a repeated snap the computed
		// target is kept.
		if (Mathf.Abs(carrier.localPosition.x)<sideBtnsOffset/7 || ((carrier.localPosition.x>0 && !canGoLeft) || (carrier.localPosition.x<0 && !canGoRight)))
		{
			if (!snapping)
			{
				lerpDir=-1;
				snapAmount=0;
				targetPos=0;
			}
			else
				lerpDir=1;
		}
		
		snapping=true;
		float initialPosition=carrier.localPosition.x;
		
		float lerp=0;
		// Exits on a new drag, on stopSnapping, or when x equals targetPos exactly, which requires
		// snapCurve to evaluate to 1 at time 1.
		while(!swiping && carrier.localPosition.x!=targetPos && !stopSnapping)
		{	
			// Scaling by offset over the total distance gives a constant pace of snapSpeed slots
			// per second before the curve, so half a slot takes 0.5/snapSpeed seconds. The loop
			// condition skips this when the distance is 0.
			lerp+=Time.deltaTime*(sideBtnsOffset/Mathf.Abs(initialPosition-targetPos))*snapSpeed;
			lerp=Mathf.Clamp(lerp,0f,1f);
			
			var positionVal=carrier.localPosition;
			
			positionVal.x=Mathf.Lerp (initialPosition,targetPos,snapCurve.Evaluate(lerp));
			carrier.localPosition=positionVal;
			
			
			yield return 0;
		}
		
		// If a new drag began, the state is left for the next SnapCarousel call, which then takes
		// the snapping branch above.
		if (!swiping)
		{
			ResetCarouselPos();
			carouselEngaged=false;
			snapping=false;
			snapAmount=1;
		}
	}
	
	/// <summary>
	/// The old button loses its focused flag, side draw order and collider; the new one gets
	/// central order and the focused flag, then applies any skin, accessory, colour or link
	/// component it carries. Its collider is enabled by the callers, not here. The arrows dim to
	/// alpha 0.3 at either end of the list.
	/// </summary>
	public virtual void FocusBtn ( GameObject btnObj  ) 
	{
		if (focusedBtn)
		{
			((GUI_CarouselBtn)focusedBtn.GetComponent(typeof(GUI_CarouselBtn))).focused=false;
			((GUI_CarouselBtn)focusedBtn.GetComponent(typeof(GUI_CarouselBtn))).Reorder(sideBtnsOrder);
			focusedBtn.collider.enabled=false;
		}
		
		((GUI_CarouselBtn)btnObj.GetComponent(typeof(GUI_CarouselBtn))).Reorder(centralBtnOrder);
		
		focusedBtn=btnObj;
		((GUI_CarouselBtn)focusedBtn.GetComponent(typeof(GUI_CarouselBtn))).focused=true;
		
		if (focusedBtn.GetComponent(typeof(GUI_SkinBtn)))
			((GUI_SkinBtn)focusedBtn.GetComponent(typeof(GUI_SkinBtn))).SetSkin();
		if (focusedBtn.GetComponent(typeof(GUI_AcsrBtn)))
			((GUI_AcsrBtn)focusedBtn.GetComponent(typeof(GUI_AcsrBtn))).SetAcsr();
		if (focusedBtn.GetComponent(typeof(GUI_ColorBtn)))
			((GUI_ColorBtn)focusedBtn.GetComponent(typeof(GUI_ColorBtn))).SetColor();
		if (focusedBtn.GetComponent(typeof(GUI_MoreGamesBtn)))
			((GUI_MoreGamesBtn)focusedBtn.GetComponent(typeof(GUI_MoreGamesBtn))).SetLink();
		
		int focusedIndex=FocusedIndex();
		
		if (leftArrow)
		{
			if (focusedIndex==0)
				leftArrow.color=new Color(1f,1f,1f,0.3f);
			else
				leftArrow.color=new Color(1f,1f,1f,1f);
		}
		
		if (rightArrow)
		{
			if (focusedIndex==orderedButtons.Count-1)
				rightArrow.color=new Color(1f,1f,1f,0.3f);
			else
				rightArrow.color=new Color(1f,1f,1f,1f);
		}
		
	}
	
	/// <summary>
	/// Linear scan for focusedBtn; it returns 0 when that button is not in the list, including when
	/// it is null.
	/// </summary>
	public virtual int FocusedIndex (  ) 
	{
		int focusedIndex=0;
		
		for(int buttonIdx=0; buttonIdx<orderedButtons.Count; buttonIdx++)
		{
			if (orderedButtons[buttonIdx]==focusedBtn)
				focusedIndex=buttonIdx;
		}
		
		return focusedIndex;
	}
	
	public virtual void DisableBtns (  ) 
	{
		foreach ( GameObject orderedButton  in  orderedButtons )
		{
			orderedButton.collider.enabled=false;
		}
	}
	
	/// <summary>
	/// Setting Transform.parent keeps world positions, so detaching every button, zeroing the
	/// carrier and reattaching leaves the buttons where the move put them while the carrier returns
	/// to 0.
	/// </summary>
	public virtual void ResetCarouselPos (  ) 
	{
		foreach ( GameObject orderedButton  in  orderedButtons )
		{
			orderedButton.transform.parent=this.transform;
		}
			
		var positionVal=carrier.localPosition;
		positionVal.x=0f;
		carrier.localPosition=positionVal;
		
		foreach ( GameObject orderedButton  in  orderedButtons )
		{
			orderedButton.transform.parent=carrier;
		}
			
		focusedBtn.collider.enabled=true;
	}
	
	public virtual void EnableFocusedBtnCollider (  ) 
	{
		focusedBtn.collider.enabled=true;
	}
	
	/// <summary>
	/// Mouse version of DoTouches; only the left button is read, and a press frame never also runs
	/// the held handler.
	/// </summary>
	public virtual void DoClicks (  ) 
	{
		if (Input.GetMouseButtonDown(0))
		{
			OnClickDown(Input.mousePosition);
		}
		else  if (Input.GetMouseButton(0) && !ignoreInputHoldAndRelease)
		{
			OnClickHeld(Input.mousePosition);
		}
		else  if (Input.GetMouseButtonUp(0) && !ignoreInputHoldAndRelease)
		{
			OnClickRelease(Input.mousePosition);
		}
	}
	
	/// <summary>
	/// Only the first touch is read; Moved and Stationary both count as held, and a Canceled touch
	/// runs no handler.
	/// </summary>
	public virtual void DoTouches ()
	{
		if (Input.touchCount>0)
		{
			Touch touch=Input.GetTouch(0);
			TouchPhase touchPhase=touch.phase;
			
			if (touchPhase==TouchPhase.Began)
			{
				OnClickDown(touch.position);
			}
			else  if (touchPhase==TouchPhase.Moved)
			{
				if (!ignoreInputHoldAndRelease)
					OnClickHeld(touch.position);
			}
			else  if (touchPhase==TouchPhase.Stationary)
			{
				if (!ignoreInputHoldAndRelease)
					OnClickHeld(touch.position);
			}
			else  if (touchPhase==TouchPhase.Ended)
			{
				if (!ignoreInputHoldAndRelease)
					OnClickRelease(touch.position);
			}
			else  
			{
			}
		}
	}
	
	/// <summary>
	/// Rebuilds the item carousel from UberManager.ownedItems, whose x holds an item id and y its
	/// amount, both rounded. Button 0 is reused for the first owned item with a positive amount and
	/// cloned for each later one. The carousel is shown only when both tutorial stats are 1 and at
	/// least one item has a positive amount.
	/// </summary>
	public virtual void SetOwnedItems (  ) 
	{
		int orderedCount=orderedButtons.Count;
		// Stops at index 1, keeping button 0 as the template for the clones.
		for(int orderIdx=(orderedCount-1);orderIdx>0;orderIdx--)
		{
			GameObject oldBtn=orderedButtons[orderIdx];
			orderedButtons[orderIdx]=null;
			Destroy(oldBtn);
			orderedButtons.RemoveAt(orderIdx);
		}
		
		if (UberManager.ownedItems.Count>0 && UberManager.stats[(int)Stat.everSeenScriptedTutorial]==1 && UberManager.stats[(int)Stat.everSeenTutorial]==1)
		{
			gameObject.SetActive(true);
			// This local hides the focusedBtn field, so the assignments below leave the carousel's
			// focus unchanged.
			GUI_CarouselBtn focusedBtn=null;
			bool fetchedDefault=false;
			
			int countedItems=0;
			for(int ownedIdx=0; ownedIdx<UberManager.ownedItems.Count; ownedIdx++)
			{
				int ownedId=Mathf.RoundToInt(UberManager.ownedItems[ownedIdx].x);
				int ownedAmount=Mathf.RoundToInt(UberManager.ownedItems[ownedIdx].y);
				
				if (ownedAmount>0)
				{
					if (!fetchedDefault)
					{
						// An empty list falls back to cloning the Carrier/Item_Default child as
						// the template.
						if (orderedButtons.Count==0)
						{
							Transform itemPrefab=transform.Find("Carrier/Item_Default");
							GameObject itemSpriteBtn=NGUITools.AddChild(carrier.gameObject,itemPrefab.gameObject);
							orderedButtons.Add(itemSpriteBtn);
							itemSpriteBtn.SetActive(true);
						}
						
						focusedBtn=(GUI_CarouselBtn)orderedButtons[0].GetComponent(typeof(GUI_CarouselBtn));
						focusedBtn.focused=false;
						focusedBtn.Reorder(sideBtnsOrder);
						orderedButtons[0].name="Item_"+ownedId;
						((GUI_ItemSprite)orderedButtons[0].GetComponent(typeof(GUI_ItemSprite))).DefineItemTo(ownedId,ownedAmount);
						countedItems++;
						fetchedDefault=true;
					}
					else
					{
						GameObject newItemBtn=NGUITools.AddChild(carrier.gameObject,orderedButtons[0]);
						orderedButtons.Add(newItemBtn);
						focusedBtn=(GUI_CarouselBtn)newItemBtn.GetComponent(typeof(GUI_CarouselBtn));
						focusedBtn.focused=false;
						focusedBtn.Reorder(sideBtnsOrder);
						newItemBtn.name="Item_"+ownedId;
						((GUI_ItemSprite)newItemBtn.GetComponent(typeof(GUI_ItemSprite))).DefineItemTo(ownedId,ownedAmount);
						((UIWidget)newItemBtn.GetComponent(typeof(UIWidget))).depth=sideBtnsOrder;
						countedItems++;
						fetchedDefault=true;
					}
				}
			}
			
			if (countedItems==0)
			{
				gameObject.SetActive(false);
			}
		}
		else
		{
			gameObject.SetActive(false);
		}
		
		// Focuses the first item; on an inactive carousel PositionCarousel takes the instant path.
		if (orderedButtons.Count>0)
			PositionCarousel(0);
	}
	
	/// <summary>
	/// Removes buttons by name: Btn_Photo and Btn_MoreGames when their build flags are off,
	/// Btn_Video always, and Btn_GemStore or Btn_CoinStore depending on UberManager.fv. Removed
	/// buttons are deactivated, not destroyed. A removal before startingButtonIdx shifts it down so
	/// it names the same button; e.g. [Photo, Play, Video] with start 1 becomes start 0, still
	/// Play.
	/// </summary>
	public virtual void SetSpecialButtons (  ) 
	{
		int specialIdx=0;
		uiRoot=GameObject.Find("UI Root");
		
		if (!UberManager.buildInfo.photoMode)
		{
			int photoBtnIdx=-50;
			// Each search keeps the last match; -50 marks no match.
			for(specialIdx=0; specialIdx<orderedButtons.Count; specialIdx++)
			{
				if (orderedButtons[specialIdx].name=="Btn_Photo")
					photoBtnIdx=specialIdx;
			}
			
			if (photoBtnIdx>=0)
			{
				orderedButtons[photoBtnIdx].SetActive(false);
				orderedButtons.RemoveAt(photoBtnIdx);
				if (startingButtonIdx>=photoBtnIdx)
					startingButtonIdx--;		
			}
		}
		
		if (!UberManager.buildInfo.moreGames)
		{
			int moreGamesBtnIdx=-50;
			for(specialIdx=0; specialIdx<orderedButtons.Count; specialIdx++)
			{
				if (orderedButtons[specialIdx].name=="Btn_MoreGames")
					moreGamesBtnIdx=specialIdx;
			}
			
			if (moreGamesBtnIdx>=0)
			{
				orderedButtons[moreGamesBtnIdx].SetActive(false);
				orderedButtons.RemoveAt(moreGamesBtnIdx);
				if (startingButtonIdx>=moreGamesBtnIdx)
					startingButtonIdx--;		
			}
		}
		
		int videoBtnIdx=-50;
		for(specialIdx=0; specialIdx<orderedButtons.Count; specialIdx++)
		{
			if (orderedButtons[specialIdx].name=="Btn_Video")
				videoBtnIdx=specialIdx;
		}
		
		if (videoBtnIdx>=0)
		{
			orderedButtons[videoBtnIdx].SetActive(false);
			orderedButtons.RemoveAt(videoBtnIdx);
			// The photo and more-games removals skip this clamp; Start clamps the index again
			// before using it.
			if (startingButtonIdx>=videoBtnIdx)
				startingButtonIdx=Mathf.Clamp(startingButtonIdx-1,0,orderedButtons.Count-1);		
		}
		
		if (!UberManager.fv)
		{
			int gemStoreBtnIdx=-50;
			for(specialIdx=0; specialIdx<orderedButtons.Count; specialIdx++)
			{
				if (orderedButtons[specialIdx].name=="Btn_GemStore")
					gemStoreBtnIdx=specialIdx;
			}
			
			if (gemStoreBtnIdx>=0)
			{
				orderedButtons[gemStoreBtnIdx].SetActive(false);
				orderedButtons.RemoveAt(gemStoreBtnIdx);
				if (startingButtonIdx>=gemStoreBtnIdx)
					startingButtonIdx=Mathf.Clamp(startingButtonIdx-1,0,orderedButtons.Count-1);		
			}
		}
		else
		{
			int coinStoreBtnIdx=-50;
			for(specialIdx=0; specialIdx<orderedButtons.Count; specialIdx++)
			{
				if (orderedButtons[specialIdx].name=="Btn_CoinStore")
					coinStoreBtnIdx=specialIdx;
			}
			
			if (coinStoreBtnIdx>=0)
			{
				orderedButtons[coinStoreBtnIdx].SetActive(false);
				orderedButtons.RemoveAt(coinStoreBtnIdx);
				if (startingButtonIdx>=coinStoreBtnIdx)
					startingButtonIdx=Mathf.Clamp(startingButtonIdx-1,0,orderedButtons.Count-1);		
			}
		}
	}
	
	/// <summary>
	/// Cancels the current press: the press and drag flags are cleared, and hold and release are
	/// ignored until OnClickDown accepts a press while Statics.GUI_Controllable is 0.
	/// </summary>
	public virtual void BreakInput (  ) 
	{
		ignoreInputHoldAndRelease=true;
		carouselEngaged=false;
		didClickDownCarousel=false;
		clickSequenceInProgress=false;
		swiping=false;
	}
	
	/// <summary>
	/// Button 0 always takes skin 0, with its skin name built from the current monster's name.
	/// Clones of button 0 are added only for indices past the end of the list, so existing buttons
	/// at 1 and above keep their skins. Clones are named "Skin_0" plus i+1, so index 9 gives
	/// Skin_010.
	/// </summary>
	public virtual void SetSkinItems ( int startingIdx  ) 
	{
		startingButtonIdx=startingIdx;
		
		GUI_SkinBtn skinBtn=null;
		GUI_CarouselBtn carouselBtn=null;
		
		var itemObj=orderedButtons[0];
		skinBtn=(GUI_SkinBtn)itemObj.GetComponent(typeof(GUI_SkinBtn));
		
		skinBtn.mySkinItem=CustomizationSkins.customSkins[0];
		skinBtn.mySkinItem.skin="swatch_skin_"+UberManager.monster.name;
		skinBtn.SetSkinBtn();
		
		carouselBtn=(GUI_CarouselBtn)itemObj.GetComponent(typeof(GUI_CarouselBtn));
		carouselBtn.focused=false;
		carouselBtn.Reorder(sideBtnsOrder);
		
		for( int i=1;i<CustomizationSkins.customSkins.Count; i++ )
		{
			if (orderedButtons.Count<=i)
			{
				var newItemObj=NGUITools.AddChild(carrier.gameObject, orderedButtons[0] );
				
				skinBtn=(GUI_SkinBtn)newItemObj.GetComponent(typeof(GUI_SkinBtn));
		
				skinBtn.mySkinItem=CustomizationSkins.customSkins[i];
				skinBtn.SetSkinBtn();
				
				orderedButtons.Add(newItemObj);
				
				carouselBtn=(GUI_CarouselBtn)newItemObj.GetComponent(typeof(GUI_CarouselBtn));
				carouselBtn.focused=false;
				carouselBtn.Reorder(sideBtnsOrder);
				
				newItemObj.name="Skin_0"+(i+1);
				((UIWidget)newItemObj.GetComponent(typeof(UIWidget))).depth=sideBtnsOrder;
			}
		}

		PositionCarousel(Mathf.Clamp(startingButtonIdx,0,orderedButtons.Count-1));
	}
	
	/// <summary>
	/// Follows the SetSkinItems pattern for colours; button 0's colorGroup of 1 to 4 picks the
	/// colour list, and any other group leaves it null.
	/// </summary>
	public virtual void SetColorItems ( int startingIdx  ) 
	{
		startingButtonIdx=startingIdx;
		
		GUI_ColorBtn colorBtn=null;
		GUI_CarouselBtn carouselBtn=null;
		
		var itemObj=orderedButtons[0];
		colorBtn=(GUI_ColorBtn)itemObj.GetComponent(typeof(GUI_ColorBtn));
		
		List<CustomColor> customColors=null;
		
		if (colorBtn.colorGroup==1)
			customColors=CustomizationColors.customColors;
		else if (colorBtn.colorGroup==2)
			customColors=CustomizationColors.customColors_2;
		else if (colorBtn.colorGroup==3)
			customColors=CustomizationColors.customColors_3;
		else if (colorBtn.colorGroup==4)
			customColors=CustomizationColors.customColors_Eye;
		
		colorBtn.myColorItem=customColors[0];
		colorBtn.SetColorBtn();
		
		carouselBtn=(GUI_CarouselBtn)itemObj.GetComponent(typeof(GUI_CarouselBtn));
		carouselBtn.focused=false;
		carouselBtn.Reorder(sideBtnsOrder);
		
		for( int i=1; i<customColors.Count; i++ )
		{
			if (orderedButtons.Count<=i)
			{
				var newItemObj=NGUITools.AddChild(carrier.gameObject, orderedButtons[0] );
				
				colorBtn=(GUI_ColorBtn)newItemObj.GetComponent(typeof(GUI_ColorBtn));
		
				colorBtn.myColorItem=customColors[i];
				colorBtn.SetColorBtn();
				
				orderedButtons.Add(newItemObj);
				
				carouselBtn=(GUI_CarouselBtn)newItemObj.GetComponent(typeof(GUI_CarouselBtn));
				carouselBtn.focused=false;
				carouselBtn.Reorder(sideBtnsOrder);
				
				newItemObj.name="Color_0"+(i+1);
				((UIWidget)newItemObj.GetComponent(typeof(UIWidget))).depth=sideBtnsOrder;
			}
		}

		PositionCarousel(Mathf.Clamp(startingButtonIdx,0,orderedButtons.Count-1));
	}
	
	/// <summary>
	/// Follows the same cloning pattern, with carouselIndex picking the accessory list by AcsrType;
	/// button 0's display is refreshed even when that list is empty. The start becomes the last
	/// button whose acsrIndex matches the saved accessory for loadedMonster-1, or 0 if none does.
	/// </summary>
	public virtual void SetAcsrItems ( string acsrsString, int carouselIndex  ) 
	{
		GUI_AcsrBtn acsrBtn=null;
		GUI_CarouselBtn carouselBtn=null;
		
		List<CustomAcsr> cAcsrs=null;
		
		if (carouselIndex==(int)AcsrType.Hands)
			cAcsrs=CustomizationAccessories.acsrsHands;
		else if (carouselIndex==(int)AcsrType.Feet)
			cAcsrs=CustomizationAccessories.acsrsFeet;
		else if (carouselIndex==(int)AcsrType.Front)
			cAcsrs=CustomizationAccessories.acsrsFront;
		else if (carouselIndex==(int)AcsrType.Back)
			cAcsrs=CustomizationAccessories.acsrsBack;
		else if (carouselIndex==(int)AcsrType.Head)
			cAcsrs=CustomizationAccessories.acsrsHead;
		else if (carouselIndex==(int)AcsrType.Eyes)
			cAcsrs=CustomizationAccessories.acsrsEyes;
		else if (carouselIndex==(int)AcsrType.Mouth)
			cAcsrs=CustomizationAccessories.acsrsMouth;
		else if (carouselIndex==(int)AcsrType.Polyps)
			cAcsrs=CustomizationAccessories.acsrsPolyps;
		
		var itemObj=orderedButtons[0];
		acsrBtn=(GUI_AcsrBtn)itemObj.GetComponent(typeof(GUI_AcsrBtn));
		
		if (cAcsrs.Count>0)
			acsrBtn.myAcsrItem=cAcsrs[0];
		
		acsrBtn.SetAcsrBtn();
		
		carouselBtn=(GUI_CarouselBtn)itemObj.GetComponent(typeof(GUI_CarouselBtn));
		carouselBtn.focused=false;
		carouselBtn.Reorder(sideBtnsOrder);
		
		for( int i=1; i<cAcsrs.Count; i++ )
		{
			if (orderedButtons.Count<=i)
			{
				var newItemObj=NGUITools.AddChild(carrier.gameObject, orderedButtons[0] );
				
				acsrBtn=(GUI_AcsrBtn)newItemObj.GetComponent(typeof(GUI_AcsrBtn));
		
				acsrBtn.myAcsrItem=cAcsrs[i];
				acsrBtn.SetAcsrBtn();
				
				orderedButtons.Add(newItemObj);
				
				carouselBtn=(GUI_CarouselBtn)newItemObj.GetComponent(typeof(GUI_CarouselBtn));
				carouselBtn.focused=false;
				carouselBtn.Reorder(sideBtnsOrder);
				
				newItemObj.name="Acsr_0"+(i+1);
				((UIWidget)newItemObj.GetComponent(typeof(UIWidget))).depth=sideBtnsOrder;
			}
		}
		startingButtonIdx=0;
		
		int savedAcsr=CustomizationAccessories.ReadSavedAcsrsAt(UberManager.loadedMonster-1,carouselIndex);
		for( int j=0; j<orderedButtons.Count; j++ )
		{
			if (((GUI_AcsrBtn)orderedButtons[j].GetComponent(typeof(GUI_AcsrBtn))).myAcsrItem.acsrIndex==savedAcsr)
				startingButtonIdx=j;
		}

		PositionCarousel(Mathf.Clamp(startingButtonIdx,0,orderedButtons.Count-1));
	}
	
	/// <summary>
	/// Fills a promo carousel from GUI_CrossPromoReader.crossPromos, with button 0 taking the first
	/// promotion's image and link; with no promotions nothing changes.
	/// </summary>
	public virtual void SetMoreGames (  ) 
	{
		if (GUI_CrossPromoReader.crossPromos.Count>0)
		{
			GUI_CarouselBtn carouselBtn=null;
			
			var promoBtnObj=orderedButtons[0];
			((UITexture)promoBtnObj.GetComponent(typeof(UITexture))).mainTexture=GUI_CrossPromoReader.crossPromos[0].promoImage;
			carouselBtn=(GUI_CarouselBtn)promoBtnObj.GetComponent(typeof(GUI_CarouselBtn));
			carouselBtn.focused=false;
			carouselBtn.Reorder(sideBtnsOrder);
			
			((GUI_MoreGamesBtn)promoBtnObj.GetComponent(typeof(GUI_MoreGamesBtn))).myAppUrl=GUI_CrossPromoReader.crossPromos[0].promoLink;
			
			// Clones are added only when there are more promotions than buttons. The loop then
			// adds every promotion past the buttons already there.
			if (GUI_CrossPromoReader.crossPromos.Count>orderedButtons.Count)
			{
				for( int i=orderedButtons.Count; i<GUI_CrossPromoReader.crossPromos.Count; i++)
				{
					var newPromoBtnObj=NGUITools.AddChild(carrier.gameObject, orderedButtons[0] );

					((UITexture)newPromoBtnObj.GetComponent(typeof(UITexture))).mainTexture=GUI_CrossPromoReader.crossPromos[i].promoImage;
					((GUI_MoreGamesBtn)newPromoBtnObj.GetComponent(typeof(GUI_MoreGamesBtn))).myAppUrl=GUI_CrossPromoReader.crossPromos[i].promoLink;
					
					orderedButtons.Add(newPromoBtnObj);

					carouselBtn=(GUI_CarouselBtn)newPromoBtnObj.GetComponent(typeof(GUI_CarouselBtn));
					carouselBtn.focused=false;
					carouselBtn.Reorder(sideBtnsOrder);
					
					newPromoBtnObj.name="Promo_0"+(i+1);
					((UIWidget)newPromoBtnObj.GetComponent(typeof(UIWidget))).depth=sideBtnsOrder;
				}
			}
			
			PositionCarousel(Mathf.Clamp(startingButtonIdx,0,orderedButtons.Count-1));
		}
	}
}
