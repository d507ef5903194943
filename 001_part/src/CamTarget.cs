using System;
using System.Collections;
using UnityEngine;

/// <summary>
/// The point the main camera orbits (see CameraControl). Views are changed by gliding it onto
/// one of MonsterController.staticCamTargets.
/// </summary>
[Serializable]
public class CamTarget : MonoBehaviour
{
	public float moveSpeed = 1.5f;

	/// <summary>
	/// Glides position and rotation onto toTarget along curve (linear when null). With
	/// toDefaultRotation the camera's swipe angle is also brought back to zero, and the camera
	/// then counts as at its default place.
	/// </summary>
	public virtual IEnumerator MoveOnDemand(Transform toTarget, AnimationCurve curve, bool toDefaultRotation)
	{
		Statics.rotateCamOnDemand = true;
		if (toDefaultRotation)
			Statics.rotateCamToDefault = true;
		Vector3 fromPos = transform.position;
		Quaternion fromRot = transform.rotation;
		float lerp = 0f;
		while (lerp < 1f && !Statics.stopWhiles)
		{
			lerp = Mathf.Clamp(lerp + Time.deltaTime * moveSpeed, 0f, 1f);
			float eased = curve != null ? curve.Evaluate(lerp) : lerp;
			transform.position = Vector3.Lerp(fromPos, toTarget.position, eased);
			transform.rotation = Quaternion.Slerp(fromRot, toTarget.rotation, eased);
			yield return null;
		}
		Statics.rotateCamOnDemand = false;
		Statics.camAtDefaultPos = toDefaultRotation;
	}
}
