// Job 18's parts that handle their own touches or sit on the screen: the photoshoot picture that a
// finger drags (two fingers turn and scale it) through GUI_ImageTouchControl, and FrozenScreen's
// corners under the main camera (placed once, so they ride with the camera).
using UnityEngine;

public static partial class Scene
{
	// The picture is its own drag surface (the control keeps it on layer 28), deep enough to lie in
	// front of the play level's input plane; it hangs from the pivots beside it while held.
	static void FillPhotoshootResult_Touch(GUI_Control gc, GameObject c, GameObject panel)
	{
		GameObject pic = Obj(panel, "PhotoshootTexture");
		C<BoxCollider>(pic).size = new Vector3(318f * Screen.width / Screen.height, 318f, 10f);
		GUI_ImageTouchControl t = C<GUI_ImageTouchControl>(pic);
		t.image = pic.transform;
		Set(t, "firstTouchObj", panel, "FirstTouch");
		Set(t, "secondTouchObj", panel, "SecondTouch");
	}

	static void FrozenCorners(GameObject cam)
	{
		FrozenScreen fs = C<FrozenScreen>(Obj(cam, "FrozenScreen"));
		fs.localScale = Vector3.one;
		foreach (string k in new[] { "topLeft", "bottomLeft", "topRight", "bottomRight" })
			Obj(Set(fs, k, fs.gameObject, k), "Piece", typeof(MeshRenderer));
	}
}
