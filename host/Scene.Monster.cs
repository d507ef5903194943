// The x-ray view's marker on "Panel_InGame/XrayGraphics": GUI_Xray shows it over the first hidden
// bug and copies it for the others; each copy follows its bug (GUI_XrayBug).
using UnityEngine;

public static partial class Scene
{
	static void FillInGame_Xray(GUI_Control gc, GameObject c, GameObject panel)
	{
		GameObject xray = Obj(panel, "XrayGraphics");
		GameObject marker = Obj(xray, "-XrayBug", typeof(UITexture), typeof(GUI_XrayBug));
		marker.GetComponent<GUI_XrayBug>().myCircle = C<UITexture>(Obj(marker, "Circle"));
		SetAll(xray.GetComponent<GUI_Xray>(), "xRayBugs", marker);
	}
}
