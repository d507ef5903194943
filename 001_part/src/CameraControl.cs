using System;
using UnityEngine;

/// <summary>
/// On the main camera ("_Camera_Main"): keeps the camera distance units behind the monster's
/// CamTarget, turned around it by the swipe angle that InputController feeds through
/// Statics.CamInputHorizontal.
/// </summary>
[Serializable]
public class CameraControl : MonoBehaviour
{
	public float distance = 10f;
	// Degrees turned per screen width swiped in one frame.
	public float swipeDegrees = 180f;
	public float lookAtCamAngle = 45f;
	public float angle;
	private Transform target;
	private MonsterController monsterController;

	public virtual void LateUpdate()
	{
		if (!target)
		{
			GameObject monsterControllerObj = GameObject.Find("__MonsterController");
			if (!monsterControllerObj)
				return;
			monsterController = (MonsterController)monsterControllerObj.GetComponent(typeof(MonsterController));
			if (!monsterController.camTarget)
				return;
			target = monsterController.camTarget.transform;
		}
		if (Statics.rotateCamToDefault)
		{
			angle = Mathf.LerpAngle(angle, 0f, Time.deltaTime * 5f);
			if (Mathf.Abs(angle) < 0.5f)
			{
				angle = 0f;
				Statics.rotateCamToDefault = false;
			}
		}
		else if (Statics.rotateCam)
			angle = ClampAngle(angle + Statics.CamInputHorizontal * swipeDegrees, -360f, 360f);
		Quaternion rotation = target.rotation * Quaternion.Euler(0f, angle, 0f);
		transform.rotation = rotation;
		transform.position = target.position - rotation * Vector3.forward * distance;
	}

	/// <summary>
	/// Back in the default view the eyes meet the player's when the camera is roughly in front of
	/// the monster, and go back to their own target otherwise.
	/// </summary>
	public virtual void CheckIfShouldLookAtCam()
	{
		if (!monsterController)
			return;
		bool inFront = Mathf.Abs(Mathf.DeltaAngle(angle, 0f)) <= lookAtCamAngle;
		monsterController.SetEyesTo(inFront && monsterController.playerEyesTarget ? monsterController.playerEyesTarget : monsterController.eyeTgt);
	}

	/// <summary>
	/// Wraps once into -360..360, then clamps to min..max.
	/// </summary>
	public static float ClampAngle(float angle, float min, float max)
	{
		if (angle < -360f)
			angle += 360f;
		if (angle > 360f)
			angle -= 360f;
		return Mathf.Clamp(angle, min, max);
	}
}
