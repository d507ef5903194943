/*
 * Lets the player drag, turn and pinch-scale an image by touch. The first touch reparents the
 * image under a pivot, firstTouchObj, placed where a ray from GUI_Control.nGuiCam hits the
 * InputPln layer; moving that finger moves the pivot and, with it, the image. A second touch turns
 * and scales the pivot from the angle and distance between the two hit points. Releasing the first
 * touch returns the image to its original parent. Touches are processed only while
 * Statics.GUI_Controllable is 0.
 */
using UnityEngine;
using System;

[Serializable]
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
		// A mask of only the InputPln layer, so raycasts ignore every other layer.
		inputMask = 1 << (int)Layers.InputPln;
		initialImageParent = image.parent;
	}
	
	public void Update()
	{
		if((gameObject.layer) != ((int)Layers.InputPln))
		{
			gameObject.layer = (int)Layers.InputPln;
		}
		if((Statics.GUI_Controllable) == (0))
		{
			DoTouches();
		}
		// Both release methods ignore their position argument. This call returns the image to its
		// parent and clears both sequences.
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
		Ray	ray = GUI_Control.nGuiCam.ScreenPointToRay(((Vector3)(clickedAt)));
		// On a miss within the 100-unit range, the sequence still starts but the pivot does not
		// move.
		if(Physics.Raycast(ray,out hit,100,inputMask))
		{
			// The image is unparented first so that moving, un-turning and unit-scaling the pivot
			// does not carry it along. Reparenting afterwards keeps the image's world pose under
			// the reset pivot.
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
			Ray	ray = GUI_Control.nGuiCam.ScreenPointToRay(((Vector3)(holdAt)));
			if(Physics.Raycast(ray,out hit,100,inputMask))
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
			// The world pose is kept on reparenting, so the drag, turn and scale stay on the
			// image.
			image.parent = initialImageParent;
		}
		clickSequenceInProgress  = false;
	}
	
	public void OnClickDownSecond(Vector2 clickedAt)
	{
		ignoreInputHoldAndRelease = false;
		t2clickSequenceInProgress  = true;
		t2screenHeldLastTimeAt = clickedAt;
		Ray	ray = GUI_Control.nGuiCam.ScreenPointToRay(((Vector3)(clickedAt)));
		// The second touch reuses the shared hit field. The start distance and angle are measured
		// in the XY plane only; the pivot's current turn and scale are the start, so a finger
		// placed again goes on from them.
		if(Physics.Raycast(ray,out hit,100,inputMask))
		{
			secondTouchObj.position = hit.point;
			t2InitialDistance = (new Vector2(secondTouchObj.position.x,secondTouchObj.position.y) - new Vector2(firstTouchObj.position.x,firstTouchObj.position.y)).magnitude;
			Vector3	rel = secondTouchObj.position - firstTouchObj.position;
			// 57.29578 converts radians to degrees, and Atan2(x, y) measures rel from the +Y axis.
			// Adding the pivot's z turn lets OnClickHeldSecond subtract the new angle from it.
			t2InitialAngle = ((Mathf.Atan2(rel.x,rel.y)) * (57.29578f)) + firstTouchObj.eulerAngles.z;
			initialScale = firstTouchObj.localScale;
		}
	}
	
	public void OnClickHeldSecond(Vector2 holdAt)
	{
		if(t2clickSequenceInProgress)
		{
			Ray	ray = GUI_Control.nGuiCam.ScreenPointToRay(((Vector3)(holdAt)));
			if(Physics.Raycast(ray,out hit,100,inputMask))
			{
				secondTouchObj.position = hit.point;
				float	distance = (new Vector2(secondTouchObj.position.x,secondTouchObj.position.y) - new Vector2(firstTouchObj.position.x,firstTouchObj.position.y)).magnitude;
				Vector3	rel = secondTouchObj.position - firstTouchObj.position;
				// Example: a start rel of (0,1) gives 0° with pivot z at 0. When the finger moves
				// to rel (1,0), which is 90°, z becomes 0 - 90 = -90.
				float	angle = t2InitialAngle - ((Mathf.Atan2(rel.x,rel.y)) * (57.29578f));
				Vector3 euler = firstTouchObj.eulerAngles;
				euler.z = angle;
				firstTouchObj.eulerAngles = euler;
				// This equals distance / t2InitialDistance. A start distance of 2 and a current
				// one of 3 give 1 - (2-3)/2 = 1.5 times the scale held at the second touch.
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
		// Ending the second touch only clears the flag; the pivot keeps its turn and scale.
		t2clickSequenceInProgress  = false;
	}
	
	/// <summary>
	/// Maps the left mouse button's down, held and up states onto the first-touch handlers. With a
	/// single pointer, there is no turning or scaling.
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
		// Touch index 0 drives the first-touch handlers. The Canceled phase calls nothing, so the
		// image stays under the pivot.
		if((Input.touchCount) > (0))
		{
			Touch	touch = Input.GetTouch(0);
			TouchPhase	phase = touch.phase;
			if(phase == TouchPhase.Began)
			{
				OnClickDown(touch.position);
			}
			else
			{
				if(phase == TouchPhase.Moved)
				{
					if(! ignoreInputHoldAndRelease)
						OnClickHeld(touch.position);
				}
				else
				{
					if(phase == TouchPhase.Stationary)
					{
						if(! ignoreInputHoldAndRelease)
							OnClickHeld(touch.position);
					}
					else
					{
						if(phase == TouchPhase.Ended)
						{
							if(! ignoreInputHoldAndRelease)
								OnClickRelease(touch.position);
						}
						else
						{
						}
					}
				}
			}
			// Touch index 1 is read only while at least two touches are down; touches are taken by
			// index, not by finger id.
			if((Input.touchCount) > (1))
			{
				Touch	secondTouch = Input.GetTouch(1);
				TouchPhase	secondPhase = secondTouch.phase;
				if(secondPhase == TouchPhase.Began)
				{
					OnClickDownSecond(secondTouch.position);
				}
				else
				{
					if(secondPhase == TouchPhase.Moved)
					{
						if(! ignoreInputHoldAndRelease)
							OnClickHeldSecond(secondTouch.position);
					}
					else
					{
						if(secondPhase == TouchPhase.Stationary)
						{
							if(! ignoreInputHoldAndRelease)
								OnClickHeldSecond(secondTouch.position);
						}
						else
						{
							if(secondPhase == TouchPhase.Ended)
							{
								if(! ignoreInputHoldAndRelease)
									OnClickReleaseSecond(secondTouch.position);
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
