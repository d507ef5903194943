/*
 * On enable, finds the object named GUI_EyeTarget. Each frame it moves that object to the world
 * point for this GUI element. On the first such frame it sets pauseBehaviours and publishes the
 * target as guiItemTarget.
 */
using System;
using UnityEngine;

[Serializable]
public class GUI_EyeTargetFollow : MonoBehaviour
{
	public Transform targetToFollow;
	bool startedFollowing;

	public GUI_EyeTargetFollow()
	{
	}

	public virtual void OnEnable()
	{
		var targetGo = GameObject.Find("GUI_EyeTarget");
		if (targetGo) {
			targetToFollow = targetGo.transform;
		}
	}
	
	public virtual void Update()
	{
		if (targetToFollow) {
			targetToFollow.transform.position = GUI_Control.NguiToWorld(transform.position, 1.6f);
			if (!startedFollowing) {
				Statics.pauseBehaviours = true;

				Statics.guiItemTarget = targetToFollow;


				startedFollowing = true;
			}
		}
	}
	
	public virtual void Main()
	{
	}
	
}
