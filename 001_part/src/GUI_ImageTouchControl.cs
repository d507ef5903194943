using UnityEngine;
using System;

[System.Serializable]
public class GUI_ImageTouchControl : MonoBehaviour
{
	public Transform	 image;
	public Transform	 firstTouchObj;
	public Transform	 secondTouchObj;
	bool	 ignoreInputHoldAndRelease;
	Vector2	 screenHeldLastTimeAt;
	bool	 clickSequenceInProgress;
	Vector2	 t2screenHeldLastTimeAt;
	bool	 t2clickSequenceInProgress;
	RaycastHit	 t2hit;
	float	 t2InitialAngle;
	float	 t2InitialDistance;
	RaycastHit	 hit;
	int	 inputMask;
	Vector3	 initialScale;
	Transform	 initialImageParent;

	public void Start()
	{
		// Layer 28 is the only layer the drag raycasts hit. Update forces this object onto it so
		// its collider can be the drag surface.
		int	num = 1 << 28; 
		Int32	mask = (Int32) num;
					inputMask = mask;
		initialImageParent = image.parent;
	}
	
	public void Update()
	{
		if((gameObject.layer) != (28))
		{
			gameObject.layer = 28;
		}
		if((Statics.GUI_Controllable) == (0))
		{
			DoTouches();
		}
		// When GUI control is taken away mid-drag, both touches are released so the image returns
		// to its original parent.
		if(((Statics.GUI_Controllable) != (0)) && clickSequenceInProgress)
		{
			OnClickRelease(Vector2.zero);
			OnClickReleaseSecond(Vector2.zero);
		}
	}
	
	public void OnClickDown(Vector2 clickedAt)
	{
		ignoreInputHoldAndRelease = false;
		clickSequenceInProgress  = true;
		screenHeldLastTimeAt = clickedAt;
		Ray	r = GUI_Control.nGuiCam.ScreenPointToRay(((Vector3)(clickedAt)));
		Int32	mask = default(Int32);
		mask = inputMask;
		// The image is detached, the pivot is moved to the touch point and reset, and then the
		// image is reattached. Rotating and scaling the pivot then turns the image around the
		// finger without a jump.
		if(Physics.Raycast(r,out hit,100,mask))
		{
			image.parent = initialImageParent;
			firstTouchObj.position = hit.point;
			firstTouchObj.eulerAngles = Vector3.zero;
			firstTouchObj.localScale = Vector3.one;
			image.parent = firstTouchObj;
			initialScale = firstTouchObj.localScale;
		}
	}
	
	public void OnClickHeld(Vector2 holdAt)
	{
		if(clickSequenceInProgress)
		{
			Ray	r = GUI_Control.nGuiCam.ScreenPointToRay(((Vector3)(holdAt)));
			Int32	mask = default(Int32);
			mask = inputMask;
			if(Physics.Raycast(r,out hit,100,mask))
			{
				firstTouchObj.position = hit.point;
			}
		}
	}
	
	public void OnClickRelease(Vector2 releasedAt)
	{
		if(clickSequenceInProgress 
			&& image != null)
		{
			// Reparenting back keeps whatever rotation and scale the pivot had applied in world
			// space.
			image.parent = initialImageParent;
		}
		clickSequenceInProgress  = false;
	}
	
	public void OnClickDownSecond(Vector2 clickedAt)
	{
		ignoreInputHoldAndRelease = false;
		t2clickSequenceInProgress  = true;
		t2screenHeldLastTimeAt = clickedAt;
		Ray	r = GUI_Control.nGuiCam.ScreenPointToRay(((Vector3)(clickedAt)));
		Int32	mask = default(Int32);
		mask = inputMask;
		// The second touch reuses the shared hit field. The start distance and angle are measured
		// in the XY plane only; the pivot's current turn and scale are the start, so a finger
		// placed again goes on from them.
		if(Physics.Raycast(r,out hit,100,mask))
		{
			secondTouchObj.position = hit.point;
			t2InitialDistance = (new Vector2(secondTouchObj.position.x,secondTouchObj.position.y) - new Vector2(firstTouchObj.position.x,firstTouchObj.position.y)).magnitude;
			Vector3	rel = secondTouchObj.position - firstTouchObj.position;
			// 57.29578 converts radians to degrees. Atan2(x, y) measures from the +Y axis, so
			// (1,1) gives 45.
			t2InitialAngle = ((Mathf.Atan2(rel.x,rel.y)) * (57.29578f)) + firstTouchObj.eulerAngles.z;
			initialScale = firstTouchObj.localScale;
		}
	}
	
	public void OnClickHeldSecond(Vector2 holdAt)
	{
		if(t2clickSequenceInProgress)
		{
			Ray	r = GUI_Control.nGuiCam.ScreenPointToRay(((Vector3)(holdAt)));
			Int32	mask = default(Int32);
			mask = inputMask;
			if(Physics.Raycast(r,out hit,100,mask))
			{
				secondTouchObj.position = hit.point;
				float	distance = (new Vector2(secondTouchObj.position.x,secondTouchObj.position.y) - new Vector2(firstTouchObj.position.x,firstTouchObj.position.y)).magnitude;
				Vector3	rel = secondTouchObj.position - firstTouchObj.position;
				float	angle = t2InitialAngle - ((Mathf.Atan2(rel.x,rel.y)) * (57.29578f));
				Vector3 euler = firstTouchObj.eulerAngles;
				euler.z = angle;
				firstTouchObj.eulerAngles = euler;
				// Works out to distance divided by start distance. Fingers that start 2 units
				// apart and spread to 3 give scale 1.5. If both touches land on the same point the
				// start distance is zero and the division gives infinity or NaN.
				float newScale = 1 - ((t2InitialDistance - distance) / t2InitialDistance);
				firstTouchObj.localScale = initialScale * newScale;
			}
		}
	}
	
	public void OnClickReleaseSecond(Vector2 releasedAt)
	{
		if(t2clickSequenceInProgress)
		{
		}
		t2clickSequenceInProgress  = false;
	}
	
	/// <summary>
	/// Mouse equivalent of the first touch; nothing in this class calls it.
	/// </summary>
	public void DoClicks()
	{
		if(Input.GetMouseButtonDown(0))
		{
			OnClickDown(((Vector2)(Input.mousePosition)));
		}
		else
		{
			if(Input.GetMouseButton(0)
				&& ! ignoreInputHoldAndRelease)
			{
				OnClickHeld(((Vector2)(Input.mousePosition)));
			}
			else
			{
				if(Input.GetMouseButtonUp(0)
					&& ! ignoreInputHoldAndRelease)
				{
					OnClickRelease(((Vector2)(Input.mousePosition)));
				}
			}
		}
	}
	
	public void DoTouches()
	{
		if((Input.touchCount) > (0))
		{
			Touch	t = Input.GetTouch(0);
			TouchPhase	type = t.phase;
			TouchPhase	phase = type;
			if(phase == TouchPhase.Began)
			{
				OnClickDown(t.position);
			}
			else
			{
				if(phase == TouchPhase.Moved)
				{
					if(! ignoreInputHoldAndRelease)
						OnClickHeld(t.position);
				}
				else
				{
					if(phase == TouchPhase.Stationary)
					{
						if(! ignoreInputHoldAndRelease)
							OnClickHeld(t.position);
					}
					else
					{
						if(phase == TouchPhase.Ended)
						{
							if(! ignoreInputHoldAndRelease)
								OnClickRelease(t.position);
						}
						else
						{
						}
					}
				}
			}
			// The second touch is handled after the first in the same frame, so the pivot has
			// already moved before rotation and scale are applied.
			if((Input.touchCount) > (1))
			{
				Touch	t2 = Input.GetTouch(1);
				TouchPhase	type2 = t2.phase;
				TouchPhase	phase2 = type2;
				if(phase2 == TouchPhase.Began)
				{
					OnClickDownSecond(t2.position);
				}
				else
				{
					if(phase2 == TouchPhase.Moved)
					{
						if(! ignoreInputHoldAndRelease)
							OnClickHeldSecond(t2.position);
					}
					else
					{
						if(phase2 == TouchPhase.Stationary)
						{
							if(! ignoreInputHoldAndRelease)
								OnClickHeldSecond(t2.position);
						}
						else
						{
							if(phase2 == TouchPhase.Ended)
							{
								if(! ignoreInputHoldAndRelease)
									OnClickReleaseSecond(t2.position);
							}
							else
							{
							}
						}
					}
				}
			}
		}
	}
	
	public void Main(){}
}
