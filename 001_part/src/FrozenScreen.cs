/*
 * Pins four corner objects to the screen corners and lets them share one material. Start places
 * each one where its screen corner projects 4 units in front of the main camera and applies the
 * common localScale. SetMaterialTo writes the tint with zero alpha into the given material and
 * gives it to each corner's first child renderer.
 */
using Boo.Lang.Runtime;
using UnityEngine;

[System.Serializable]
public class FrozenScreen : MonoBehaviour
{
	public FrozenScreen()
	{
	}
	
	public  void  Start()
	{
		SetTransforms();
	}
	
	public  void  Update()
	{
	}
	
	public  void  SetMaterialTo( Material toMtl, Color tintColor )
	{
		// Both the color and sharedMaterial act on the passed material itself, so every renderer
		// using it changes, not a per-object copy.
		toMtl.SetColor("_TintColor", new Color(tintColor.r, tintColor.g, tintColor.b, 0f));
		topLeft.GetChild(0).gameObject.renderer.sharedMaterial = toMtl;
		bottomLeft.GetChild(0).gameObject.renderer.sharedMaterial = toMtl;
		topRight.GetChild(0).gameObject.renderer.sharedMaterial = toMtl;
		bottomRight.GetChild(0).gameObject.renderer.sharedMaterial = toMtl;
	}
	
	public  void  SetTransforms()
	{
		float width = Screen.width;
		float height = Screen.height;
		Vector3 bottomLeftPoint = Camera.main.ScreenToWorldPoint(new Vector3(0, 0, 4.0f));
		Vector3 bottomRightPoint = Camera.main.ScreenToWorldPoint(new Vector3(width, 0, 4.0f));
		Vector3 topLeftPoint = Camera.main.ScreenToWorldPoint(new Vector3(0, height, 4.0f));
		Vector3 topRightPoint = Camera.main.ScreenToWorldPoint(new Vector3(width, height, 4.0f));
		this.topLeft.transform.position = topLeftPoint;
		this.bottomLeft.transform.position = bottomLeftPoint;
		this.topRight.transform.position = topRightPoint;
		this.bottomRight.transform.position = bottomRightPoint;
		this.topLeft.transform.localScale = localScale;
		this.bottomLeft.transform.localScale = localScale;
		this.topRight.transform.localScale = localScale;
		this.bottomRight.transform.localScale = localScale;
	}
	
	public  void  Main()
	{
	}
	
	public Vector3 localScale;
	
	public Transform topLeft;
	
	public Transform bottomLeft;
	
	public Transform topRight;
	
	public Transform bottomRight;
}
