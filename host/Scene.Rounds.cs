// The in-game hints on the tutorial panel: per view a hint holding markers (GUI_TutorialCircle)
// that follow the parts of the monster it points at, each with a line from the hint's centre to it
// (GUI_LinePointer), one hint per eye, and the scripted first round's arm, head and polyp hints.
using UnityEngine;

public static partial class Scene
{
	static void FillInGame_Rounds(GUI_Control gc, GameObject c, GameObject panel)
	{
		GUI_AllTutorials all = gc.tutorialSwitch;
		Marks(all.tutMain, TutParent.Mouth, TutParent.Head, TutParent.Belly, TutParent.Arm_L, TutParent.Arm_R, TutParent.Eye_L, TutParent.Eye_R,
			TutParent.Foot_L, TutParent.Foot_R, TutParent.Fat_L, TutParent.Fat_R, TutParent.Trunk);
		Marks(all.tutMouth, TutParent.MouthStretch, TutParent.MouthCloser, TutParent.Tongue);
		Marks(all.tutHead, TutParent.Polyp_R, TutParent.Polyp_C, TutParent.Polyp, TutParent.HeadRot);
		Marks(all.tutFootL, TutParent.Toe_L, TutParent.TrunkFootL);
		Marks(all.tutFootR, TutParent.Toe_R, TutParent.TrunkFootR);
		Marks(all.tutScriptedArm, TutParent.Arm_L, TutParent.Arm_R);
		Marks(all.tutScriptedHead, TutParent.Head);
		Marks(all.tutScriptedPolyps, TutParent.Polyp_R, TutParent.Polyp_C);
		all.tutEyes = new[] { Marks(Obj(all.gameObject, "tutEye_L"), TutParent.EyeLStretch), Marks(Obj(all.gameObject, "tutEye_R"), TutParent.EyeRStretch) };
		C<GUI_TutTextExchange>(gc.tutorialLbl);
	}

	static GameObject Marks(GameObject hint, params TutParent[] parts)
	{
		foreach (TutParent p in parts)
		{
			GUI_TutorialCircle mark = C<GUI_TutorialCircle>(Obj(hint, "Mark_" + p, typeof(UISprite)));
			mark.tutParent = p;
			mark.myPointer = C<UISprite>(Obj(hint, "Pointer_" + p, typeof(GUI_LinePointer)));
			mark.myPointer.GetComponent<GUI_LinePointer>().pointTo = mark.transform;
		}
		return hint;
	}
}
