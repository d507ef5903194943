/*
 * Draws a radius-1 sphere in gizmoColor at this object's position.
 */
using UnityEngine;

[System.Serializable]
public class Gizmo : MonoBehaviour  {
	
	public Color gizmoColor;
	
	void  OnDrawGizmos (){
		Gizmos.color = gizmoColor;
		Gizmos.DrawSphere(transform.position, 1);
	}

}
