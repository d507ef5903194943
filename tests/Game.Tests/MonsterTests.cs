// Job 18 (playing with the monster through touches and drags) and job 17 (x-ray markers), in a
// round of the play level started from the menus.
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using Xunit;

public class MonsterTests
{
	// A round with monster 1 after the tutorials (whose hints and scripted steps would hold the
	// views), with two X-rays.
	static (GameHost, MonsterController) Round()
	{
		// Each round starts with a new temporary data directory.
		GameHost host = GameHost.Start(Directory.CreateTempSubdirectory().FullName);
		UberManager.stats[(int)Stat.everSeenScriptedTutorial] = 1;
		UberManager.stats[(int)Stat.everSeenTutorial] = 1;
		// A single owned entry, (0, 2); the x-ray test sees its second number fall to 1 and then 0
		// as each use of Item_0 spends one.
		UberManager.ownedItems = new List<Vector2> { new Vector2(0, 2) };
		host.Click("Monsters");
		host.Click("Btn_Monster1");
		// Three seconds let the round reach InGame before the monster's controller is looked up.
		host.Wait(3f);
		Assert.Equal((int)Containers.InGame, GameHost.Gui.currentContainerIndex);
		return (host, GameObject.Find("__MonsterController").GetComponent<MonsterController>());
	}

	static void Tap(GameHost host, GameObject go, float dy = 0f, float wait = 1.5f)
	{
		Vector2 p = Scene.ScreenPos(go);
		// A positive dy moves the touch up on screen by that many pixels; the default 1.5-second
		// wait lets the camera or animation settle.
		host.Touch(p.x, p.y + dy);
		host.Wait(wait);
	}

	/// <summary>
	/// Positions match when they are closer than 0.01 units; the failure message shows both
	/// vectors.
	/// </summary>
	static void Near(Vector3 a, Vector3 b) => Assert.True((a - b).magnitude < 0.01f, a + " vs " + b);

	[Fact]
	public void TouchesPokeAnEyeTickleDragAPolypAndMoveTheCameraToAFootAndBack()
	{
		(GameHost host, MonsterController mc) = Round();

		Eye eye = mc.eyeScripts[0];
		Quaternion open = eye.eyelidUp.localRotation;
		Tap(host, eye.gameObject);
		Assert.True(eye.eyePoked);
		Assert.Equal(1, Statics.pokedEyes);
		// The first tap pokes the eye and swings the upper eyelid more than 90 degrees; a second
		// tap opens it again to within 20 degrees and sets the counter back to 0.
		Assert.True(Quaternion.Angle(open, eye.eyelidUp.localRotation) > 90f);
		Tap(host, eye.gameObject);
		Assert.False(eye.eyePoked);
		Assert.Equal(0, Statics.pokedEyes);
		Assert.True(Quaternion.Angle(open, eye.eyelidUp.localRotation) < 20f);

		// With no wait, the laugh is checked while it plays; two seconds later it has ended.
		Tap(host, mc.belly.gameObject, 0f, 0f);
		Assert.True(Statics.playingLaughAnimation);
		Assert.True(mc.monster.GetComponent<Animation>().IsPlaying(mc.laugh_S.laughAnim.name));
		Assert.DoesNotContain("Warning: SoundManager: no clip _Laugh_S", EngineLoop.Log);
		host.Wait(2f);
		Assert.False(Statics.playingLaughAnimation);

		// The head's view, where its polyps are the nodes a drag pulls and a release springs back.
		Tap(host, mc.head.gameObject);
		Assert.True(Statics.headSearchMode);
		Near(mc.staticCamTargets[1].position, mc.camTarget.transform.position);
		Transform polyp = mc.polyps[1];
		Vector3 rest = polyp.localPosition;
		Vector2 p = Scene.ScreenPos(polyp.gameObject);
		host.Drag(p.x, p.y, p.x + 60f, p.y + 40f);
		// A drag of 60 by 40 pixels pulls the polyp more than 0.2 units; 1.5 seconds after release
		// it is back within 0.01 units.
		Assert.True((polyp.localPosition - rest).magnitude > 0.2f);
		host.Wait(1.5f);
		Near(rest, polyp.localPosition);
		Tap(host, mc.head.gameObject);
		Assert.False(Statics.headSearchMode);

		// A foot: its view, where only its own parts can be touched; a tap above it goes back.
		FootInfo foot = mc.feet[1].GetComponent<FootInfo>();
		Tap(host, foot.gameObject);
		Assert.True(Statics.feetSearchMode);
		Near(foot.myCamStaticTarget.position, mc.camTarget.transform.position);
		// In a foot's view the foot's own collider is off, so taps reach the colliders of its
		// hiding places.
		Assert.False(foot.collider.enabled);
		Assert.True(foot.myHidingPlaces[0].collider.enabled);
		// A toe pulled and let go: its limiter is off again.
		Vector2 toe = Scene.ScreenPos(mc.toes.Find(t => t.parent == foot.transform).gameObject);
		host.Drag(toe.x, toe.y, toe.x + 30f, toe.y + 30f);
		Assert.False(GameHost.Gui.GetComponent<InputController>().limit_Toes.collider.enabled);
		// Tapping 200 pixels above the foot leaves its view, returns the camera to the first
		// static target and turns the foot's collider on again.
		Tap(host, foot.gameObject, 200f);
		Assert.False(Statics.feetSearchMode);
		Near(mc.staticCamTargets[0].position, mc.camTarget.transform.position);
		Assert.True(foot.collider.enabled);
	}

	[Fact]
	public void AnXrayUsedMarksEachHiddenBugAndStopsOnLeavingToTheMenu()
	{
		(GameHost host, MonsterController mc) = Round();
		List<GameObject> places = GameObject.Find("__Gameplay").GetComponent<HideAndSeek>().usedHidingPlaces;
		Assert.True(places.Count > 1);
		Assert.False(Statics.xRayTrue);
		host.Click("Item_0");
		host.Wait(0.2f);
		Assert.True(Statics.xRayTrue);
		Assert.Contains("Item_0/Lbl_Amount: 1", host.Show());
		// One use lowers the second number of the owned entry from 2 to 1.
		Assert.Equal(new Vector2(0, 1), UberManager.ownedItems[0]);
		GUI_Xray xray = GameHost.Gui.menuContainers[(int)Containers.InGame].transform.Find("Panel_InGame/XrayGraphics").GetComponent<GUI_Xray>();
		Assert.True(xray.gameObject.activeInHierarchy);
		Assert.Equal(places.Count, xray.xRayBugs.Count);
		// Each marker must point at the bug of the hiding place with the same index and sit within
		// one pixel of it on screen; the check is repeated in the head view to show the markers
		// follow the camera.
		void OverTheirBugs()
		{
			for (int i = 0; i < places.Count; i++)
			{
				GUI_XrayBug marker = xray.xRayBugs[i].GetComponent<GUI_XrayBug>();
				Transform bug = places[i].GetComponent<HidingPlace>().myBug.transform;
				Assert.Same(bug, marker.myBug);
				Assert.True(marker.GetComponent<UITexture>().enabled && marker.myCircle.enabled);
				Assert.True((Scene.ScreenPos(bug.gameObject) - Scene.ScreenPos(marker.gameObject)).magnitude < 1f);
			}
		}
		OverTheirBugs();
		Tap(host, mc.head.gameObject);
		Assert.True(Statics.headSearchMode);
		OverTheirBugs();

		host.Click("Pause");
		host.Click("Home");
		Assert.Equal((int)Containers.MainMenu, GameHost.Gui.currentContainerIndex);
		Assert.False(Statics.xRayTrue);
		Assert.False(xray.gameObject.activeSelf);
		// After leaving to the menu the x-ray is off, its graphics are inactive, and one entry is
		// left in xRayBugs.
		Assert.Single(xray.xRayBugs);

		// The last one: its button goes.
		host.Click("Monsters");
		host.Click("Btn_Monster1");
		host.Wait(3f);
		host.Click("Item_0");
		host.Wait(1f);
		// Spending the last use removes the Item_0 button and leaves the entry at (0, 0).
		Assert.Null(Scene.FindActive("Item_0"));
		Assert.Equal(new Vector2(0, 0), UberManager.ownedItems[0]);
		Assert.DoesNotContain(EngineLoop.Log, l => l.StartsWith("Exception"));
	}

	[Fact]
	public void FrozenScreenCornersStayAtTheScreenCorners()
	{
		(GameHost host, MonsterController mc) = Round();
		FrozenScreen fs = Camera.main.GetComponentInChildren<FrozenScreen>();
		void Corners()
		{
			// The corners must project onto the screen's top-left and bottom-right at depth 4,
			// both before and after the camera moves to the head view.
			Near(new Vector3(0f, Screen.height, 4f), Camera.main.WorldToScreenPoint(fs.topLeft.position));
			Near(new Vector3(Screen.width, 0f, 4f), Camera.main.WorldToScreenPoint(fs.bottomRight.position));
		}
		Corners();
		Tap(host, mc.head.gameObject);
		Assert.True(Statics.headSearchMode);
		Corners();
	}
}
