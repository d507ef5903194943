// Jobs 5 (play a round) and 16 (tutorials and hints), through the host: the player touches the
// monster where the bugs hide, going to the view (raised arm, head, foot) that reaches them.
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class RoundTests
{
	static HideAndSeek Round => GameObject.Find("__Gameplay").GetComponent<HideAndSeek>();

	static void Tap(GameHost host, GameObject go, float wait)
	{
		Vector2 p = Scene.ScreenPos(go);
		host.Touch(p.x, p.y);
		host.Wait(wait);
	}

	// Raises the arm over an armpit, or goes to a foot's or the head's view, touches the place and
	// comes back (the round's last catch stays, with no wait).
	static void Catch(GameHost host, GameObject place, bool last = false)
	{
		MonsterController mc = GameObject.Find("__MonsterController").GetComponent<MonsterController>();
		AnimatedNode arm = mc.monster.GetComponentsInChildren<AnimatedNode>().FirstOrDefault(a => a.myHidingPlaces.Contains(place));
		FootInfo foot = place.transform.parent.GetComponent<FootInfo>();
		bool polyp = mc.polyps.Contains(place.transform);
		if (arm) Tap(host, arm.gameObject, 1.3f);
		if (foot) Tap(host, foot.gameObject, 2f);
		if (polyp) Tap(host, mc.head.gameObject, 2f);
		Tap(host, place, last ? 0f : 2f);
		if (last) return;
		if (foot) Tap(host, mc.feetReturner.gameObject, 2f);
		if (polyp) Tap(host, mc.headSwipers[0].gameObject, 2f);
		if (arm) host.Wait(4f);
	}

	static GameHost PlayMonster1(string data)
	{
		GameHost host = GameHost.Start(data);
		host.Click("Monsters");
		host.Click("Btn_Monster1");
		host.Wait(1f);
		return host;
	}

	// J5: a later round (the scripted one seen); the clock passes the red limit after three catches.
	[Fact]
	public void ARoundCountsTheCaughtBugsAwardsStarsAndStoresThem()
	{
		string data = Directory.CreateTempSubdirectory().FullName;
		GameHost.Start(data);
		UberManager.stats[(int)Stat.everSeenScriptedTutorial] = 1;
		UberManager.SaveStats();
		GameHost host = PlayMonster1(data);
		Assert.Equal(10, Round.hiddenBugs.Count(b => b));
		foreach (GameObject place in Round.usedHidingPlaces.Take(3).ToArray()) Catch(host, place);
		Assert.Equal(3, UberManager.caughtInPlaythrough.Count);
		Assert.Equal(7, Round.hiddenBugs.Count(b => b));

		host.Wait(Statics.redLimit - Statics.secondsPlayed + 15f);
		string shown = host.Show();
		Assert.Contains("screen: Finished", shown);
		Assert.Contains("Score/Lbl_CaughtBugs: 3\n", shown.Replace("\r", ""));
		Assert.Equal(1, GameHost.Gui.finishedStars.Count(s => s.myGlow.activeSelf));
		Assert.Equal(3, UberManager.caughtSpecies.Count);
		Assert.Contains("Btn_Storage/Lbl_Storage: 3\n", shown.Replace("\r", ""));

		host.Click("Restart");
		host.Wait(1f);
		Assert.Contains("screen: InGame", host.Show());
		Assert.Equal(10, Round.hiddenBugs.Count(b => b));
		Assert.Empty(UberManager.caughtInPlaythrough);
		Assert.DoesNotContain(EngineLoop.Log, l => l.StartsWith("Exception"));
	}

	// A full storage: each awarded bug is rejected, several at once while both rejecters still play.
	[Fact]
	public void AFullStorageRejectsTheAwardedBugs()
	{
		string data = Directory.CreateTempSubdirectory().FullName;
		GameHost.Start(data);
		UberManager.stats[(int)Stat.everSeenScriptedTutorial] = 1;
		StorageTests.Stored(Enumerable.Range(0, 5).Select(c => Enumerable.Repeat(1, Statics.storageLimit / 5).ToArray()).ToArray());
		UberManager.SaveStats();
		GameHost host = PlayMonster1(data);
		foreach (GameObject place in Round.usedHidingPlaces.Take(4).ToArray()) Catch(host, place);
		host.Wait(Statics.redLimit - Statics.secondsPlayed + 20f);
		Assert.Contains("screen: Finished", host.Show());
		Assert.Equal(Statics.storageLimit, UberManager.caughtSpecies.Count);
		host.Click("Btn_Home");
		Assert.Contains("screen: MainMenu", host.Show());
		Assert.Equal(0, Statics.canControl);
		Assert.DoesNotContain(EngineLoop.Log, l => l.StartsWith("Exception"));
	}

	// AwardStarsBugs: caught count against the green/orange/red time limits; the first round gets five.
	[Fact]
	public void StarsFollowTheCaughtCountAndTheTimeLimits()
	{
		GameHost.Start(Directory.CreateTempSubdirectory().FullName);
		GUI_Control gc = GameHost.Gui;
		Statics.greenLimit = 30f; Statics.orangeLimit = 45f; Statics.redLimit = 60f;
		foreach ((int caught, float secs, int stars) in new[] {
			(0, 10f, 1), (9, 61f, 1), (4, 10f, 2), (4, 60f, 2), (5, 31f, 2), (9, 60f, 2), (10, 61f, 2),
			(5, 30f, 3), (7, 10f, 3), (10, 46f, 3), (10, 60f, 3), (8, 30f, 4), (9, 10f, 4), (10, 31f, 4), (10, 45f, 4), (10, 30f, 5) })
		{
			Statics.secondsPlayed = secs;
			Assert.True(stars == gc.AwardStarsBugs(caught, true), caught + " bugs in " + secs + " s");
		}
		Statics.secondsPlayed = 100f;
		Assert.Equal(5, gc.AwardStarsBugs(0, false));
	}

	// J16: arm hint, then the head hint once the armpit bug is found; seen after the round, not run again.
	[Fact]
	public void TheFirstRoundRunsTheScriptedTutorialOnce()
	{
		string data = Directory.CreateTempSubdirectory().FullName;
		GameHost host = GameHost.Start(data);
		host.Click("Monsters");
		host.Click("Btn_Monster1");
		// The hint's text, cut off by a pause, still turns from Swipe to Hold.
		host.Click("Pause");
		host.Click("Btn_Resume");
		host.Wait(1.5f);
		Assert.Equal(GUI_LabelReader.labels[(int)LabelText.Hold], GameHost.Gui.tutorialLbl.GetComponent<UILabel>().text);
		GUI_AllTutorials tuts = GameHost.Gui.tutorialSwitch;
		Assert.True(tuts.tutScriptedArm.activeInHierarchy);
		TutorialManager tm = Round.GetComponent<TutorialManager>();
		Assert.Equal(GameObject.Find("Tut_ArmL").transform, tm.armLCircle.GetComponent<GUI_TutorialCircle>().myParent);
		Assert.Equal(tuts.tutScriptedArm.transform, tm.armLCircle.transform.parent);
		Assert.True(tm.armLCircle.GetComponent<UIWidget>().color.a > 0f);
		GameObject armpit = tm.armTutBug.transform.parent.gameObject;
		Tap(host, armpit, 2f);
		Assert.Empty(UberManager.caughtInPlaythrough);
		Assert.True(tuts.tutScriptedArm.activeInHierarchy);

		Catch(host, armpit);
		Assert.Single(UberManager.caughtInPlaythrough);
		Assert.False(tuts.tutScriptedArm.activeInHierarchy);
		Assert.True(tuts.tutScriptedHead.activeInHierarchy);
		foreach (GameObject place in Round.usedHidingPlaces.ToArray()) Catch(host, place);
		host.Wait(20f);
		Assert.Contains("Score/Lbl_CaughtBugs: 10", host.Show());
		Assert.True(GameHost.Gui.storageTutHand.activeInHierarchy);
		Assert.Equal(1, UberManager.stats[(int)Stat.everSeenScriptedTutorial]);

		PlayMonster1(data);
		Assert.False(Statics.scriptedTutorialActive);
		tuts = GameHost.Gui.tutorialSwitch;
		Assert.Equal(tuts.tutMain, tuts.currentTut);
		Assert.True(tuts.tutMain.activeInHierarchy);
		Assert.False(tuts.tutScriptedHead.activeSelf);
		Assert.Equal(1, UberManager.stats[(int)Stat.everSeenTutorial]);
		Assert.DoesNotContain(EngineLoop.Log, l => l.StartsWith("Exception"));
	}

	// A restart from the first finish before its bugs fly still marks the scripted tutorial seen.
	[Fact]
	public void ARestartFromTheFirstFinishStillEndsTheScriptedTutorial()
	{
		GameHost host = PlayMonster1(Directory.CreateTempSubdirectory().FullName);
		GameObject[] places = Round.usedHidingPlaces.ToArray();
		foreach (GameObject place in places) Catch(host, place, place == places[^1]);
		while (GameHost.Gui.currentContainerIndex != (int)Containers.Finished || Statics.GUI_Controllable != 0) host.Wait(GameHost.Dt);
		Assert.Equal(0, UberManager.stats[(int)Stat.everSeenScriptedTutorial]);
		host.Click("Restart");
		host.Wait(3f);
		Assert.Equal(1, UberManager.stats[(int)Stat.everSeenScriptedTutorial]);
		Assert.False(Statics.scriptedTutorialActive);
		Assert.False(GameHost.Gui.tutorialSwitch.tutScriptedArm.activeInHierarchy);
	}
}
