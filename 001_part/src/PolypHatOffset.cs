using System;
using UnityEngine;

/// <summary>
/// A hat on a polyp's tip. The offset moves it along the polyp's local up from where it first
/// sat, so calling it again does not add up.
/// </summary>
[Serializable]
public class PolypHatOffset : MonoBehaviour
{
	private bool restTaken;
	private Vector3 restPos;

	public virtual void SetHatOffset(float offset)
	{
		if (!restTaken)
		{
			restPos = transform.localPosition;
			restTaken = true;
		}
		transform.localPosition = restPos + Vector3.up * offset;
	}
}
