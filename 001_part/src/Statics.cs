/*
 * Global state that scripts share through static fields: lock and activity counters, play time
 * limits, per-star bug lists, label colours, targets for the eyes and head, and flags that start
 * or stop coroutines. Values last for the whole run unless some script sets them back.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// State shared by every script. GUI_Controllable and canControl are lock counters: menus and
/// monster input run only while they are 0, every decrement is paired with an increment.
/// </summary>
public static class Statics
{
	public static int GUI_Controllable;
	public static int canControl;
	public static bool inputEnabled = true;
	public static int movingBugs;
	public static int pokedEyes;
	public static int bugHunt;
	public static int canExitPolyps;

	// Storage holds storageLimit bugs in rows of five (slot = row * 5 + column).
	public static int storageLimit = 100;
	// Play time limits in seconds for the clock and the stars; SetLoadedMonster takes the
	// monster's own when it has them.
	public static float greenLimit = 60f;
	/// <summary>
	/// SetLoadedMonster replaces greenLimit, orangeLimit and redLimit together, and only when the
	/// monster's timeLimit.z is above zero.
	/// </summary>
	public static float orangeLimit = 90f;
	public static float redLimit = 120f;
	public static float secondsPlayed;

	/// <summary>
	/// One list of BugSpecies for each star, from one to five.
	/// </summary>
	public static List<BugSpecies> bugsStar_1 = new List<BugSpecies>();
	public static List<BugSpecies> bugsStar_2 = new List<BugSpecies>();
	public static List<BugSpecies> bugsStar_3 = new List<BugSpecies>();
	public static List<BugSpecies> bugsStar_4 = new List<BugSpecies>();
	public static List<BugSpecies> bugsStar_5 = new List<BugSpecies>();

	// Top and bottom label gradient colours.
	public static List<Color> gradientText = new List<Color> { Color.white, new Color(1f, 0.85f, 0.4f, 1f) };
	/// <summary>
	/// Same white top as gradientText, with a pale blue bottom.
	/// </summary>
	public static List<Color> lightGradientText = new List<Color> { Color.white, new Color(0.9f, 0.95f, 1f, 1f) };
	/// <summary>
	/// Eases in and out between (0,0) and (1,1), so it is slow at both ends and Evaluate(0.5) gives
	/// 0.5.
	/// </summary>
	public static AnimationCurve smoothCurve = AnimationCurve.EaseInOut(0f, 0f, 1f, 1f);

	public static string monsterAudioDef = string.Empty;
	public static Transform eyeTgt;
	public static Transform guiItemTarget;
	public static Transform raisingTarget_Eye;
	public static Transform raisingTarget_Head;
	public static Vector3 eyeNoiseRot;
	public static Vector3 headLocalOffset;
	/// <summary>
	/// Starts as identity because a default Quaternion is all zeros, which is not a usable
	/// rotation.
	/// </summary>
	public static Quaternion mirrorHeadRot = Quaternion.identity;
	public static float headTgtOffset;
	public static float CamInputHorizontal;
	public static float totalAnimationLerp;
	public static float blinkAllowedDuringAnim;

	public static bool animatingNode;
	public static bool animNodeBeganSearch;
	public static bool animNodeSearch;
	public static bool aNodeTargetsChanged;
	public static bool atBugsMenu;
	public static bool blinking;
	/// <summary>
	/// HeadBugJumps sets this while its hops run and returns at once if it is already true, so only
	/// one copy runs.
	/// </summary>
	public static bool bugJumping;
	public static bool bugTutActive;
	/// <summary>
	/// With inputEnabled, eyeStateFinished and mouthClosed, one of the only four flags here that
	/// start true.
	/// </summary>
	public static bool camAtDefaultPos = true;
	public static bool clickedNode;
	public static bool closingAcsrMenu;
	public static bool closingCustomizationMenu;
	public static bool colorCooldownInProgress;
	public static bool customBaseTextureSet;
	public static bool didEnterKamcord;
	public static bool dragging;
	public static bool draggingBug;
	public static bool dragTriggered;
	public static bool eatingPepper;
	public static bool eyesBrowsing;
	public static bool eyeStateFinished = true;
	public static bool feetSearchMode;
	public static bool finishedGuiSetup;
	public static bool finishedPlay;
	/// <summary>
	/// BeginScriptedTutorial sets this, huntedArmpitTutBug and foundHeadTutBug back to false before
	/// the arm step.
	/// </summary>
	public static bool foundArmpitTutBug;
	public static bool foundHeadTutBug;
	public static bool headFollowEyes;
	public static bool headIndependent;
	public static bool headSearchMode;
	public static bool huntedArmpitTutBug;
	public static bool inAcsrMenu;
	public static bool inCustomizationMenu;
	public static bool mouthClosed = true;
	public static bool mouthOpening;
	public static bool mouthReleaseSequenceInProgress;
	public static bool neekoDiscoDancing;
	public static bool neekoDiscoPaused;
	public static bool openingAcsrMenu;
	public static bool openingCustomizationMenu;
	public static bool pauseBehaviours;
	public static bool playingBehaviours;
	public static bool playingBugsDiscoDance;
	public static bool playingFullAnimation;
	public static bool playingLaughAnimation;
	public static bool promptedRating;
	public static bool raining;
	public static bool retargetingHeadY;
	public static bool rotateCam;
	public static bool rotateCamOnDemand;
	public static bool rotateCamToDefault;
	/// <summary>
	/// HeadBugJumps checks this only between rounds, so clearing it ends the hopping after the
	/// current hops and the 1.5 second pause.
	/// </summary>
	public static bool scriptedTutorialActive;
	public static bool stopAnimatingTongue;
	public static bool stopAwardBugsAnim;
	public static bool stopBlendLerp;
	public static bool stopDilatingPupils;
	public static bool stopEyeTgting;
	public static bool stopFullAnimation;
	public static bool stopHeadOffsetTgting;
	public static bool stopHeadStraighteningUp;
	public static bool stopHeadSwingChange;
	public static bool stopHeadTgting;
	public static bool stopJawTgting;
	/// <summary>
	/// Node.ReleaseEyeStretch checks this each frame; setting it ends the spring-back early and
	/// leaves the node short of rest, though eyeStretched is still cleared.
	/// </summary>
	public static bool stopWhiles;
	public static bool thunderTrue;
	public static bool tongueIn;
	public static bool tutorialActive;
	public static bool usingCustomSkin;
	public static bool xRayTrue;
}
