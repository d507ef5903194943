using System;
using System.Collections;
using UnityEngine;

/// <summary>
/// A draggable point of the monster (lip, eyelid stretcher, polyp, toe). Dragging pulls it from
/// its rest pose toward the finger; a release springs it back to rest.
/// </summary>
[Serializable]
public class Node : MonoBehaviour
{
	public Eye myEye;
	private bool restTaken;
	private Vector3 originalPos;
	private Quaternion originalRot;

	public virtual void SetOriginalPos()
	{
		originalPos = transform.localPosition;
		originalRot = transform.localRotation;
		restTaken = true;
	}

	/// <summary>
	/// multiplier is the share of the way to toPos (world space) that the node goes; it also
	/// tilts about its local z by rotationAmt degrees per unit moved.
	/// </summary>
	public virtual void MoveNode(Vector3 toPos, float multiplier, float rotationAmt)
	{
		if (!restTaken)
			SetOriginalPos();
		Vector3 target = transform.parent ? transform.parent.InverseTransformPoint(toPos) : toPos;
		Vector3 offset = (target - originalPos) * multiplier;
		transform.localPosition = originalPos + offset;
		transform.localRotation = originalRot * Quaternion.Euler(0f, 0f, offset.magnitude * rotationAmt);
	}

	/// <summary>
	/// Springs back to rest at speed (share of the way per second). An eyelid stretcher also
	/// tells its eye that the stretch is over.
	/// </summary>
	public virtual IEnumerator ReleaseEyeStretch(float speed)
	{
		if (restTaken)
		{
			Vector3 fromPos = transform.localPosition;
			Quaternion fromRot = transform.localRotation;
			float lerp = 0f;
			while (lerp < 1f && !Statics.stopWhiles)
			{
				lerp = Mathf.Clamp(lerp + Time.deltaTime * speed, 0f, 1f);
				transform.localPosition = Vector3.Lerp(fromPos, originalPos, lerp);
				transform.localRotation = Quaternion.Slerp(fromRot, originalRot, lerp);
				yield return null;
			}
		}
		if (myEye)
			myEye.eyeStretched = false;
	}
}
