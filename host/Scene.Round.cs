// The round's screens: the in-game hints and storage icon, the finished screen and the storage
// with its scroll view and the prefabs it fills its grid from.
using System;
using System.Collections.Generic;
using UnityEngine;
using AnimationOrTween;

public static partial class Scene
{
	/// <summary>
	/// Gets the object's UIPlayTween, or adds one, and sets when it disables the object. Because C
	/// reuses an existing component, calling Play again on the same object only changes that
	/// condition.
	/// </summary>
	static UIPlayTween Play(GameObject go, DisableCondition when = DisableCondition.DoNotDisable)
	{
		UIPlayTween p = C<UIPlayTween>(go);
		p.disableWhenFinished = when;
		return p;
	}

	// A message or dimmer that a UIPlayTween shows (scaling up or fading in) and hides again.
	static GameObject Popup(GameObject parent, string path, bool fade, params Type[] comps)
	{
		GameObject go = Obj(parent, path, comps);
		// A widget already on the object is kept, such as a UILabel passed in comps. A UISprite is
		// added only when there is none.
		if (go.GetComponent<UIWidget>() == null) Add(go, typeof(UISprite));
		// DisableAfterReverse hides the popup again once its tweens have played back in reverse.
		Play(go, DisableCondition.DisableAfterReverse);
		// Both choices come from Tween, which leaves the tweener disabled in group 0 with a
		// 0.3-second duration. A fading popup starts at alpha 0, and a scaling one keeps the
		// tween's default values.
		if (fade) Tween<TweenAlpha>(go).from = 0f; else Tween<TweenScale>(go);
		return go;
	}

	static void FillInGame_Round(GUI_Control gc, GameObject c, GameObject panel)
	{
		GameObject icon = Set(gc, "storageIcon", panel, "Btn_Storage");
		Play(icon);
		// Group 3 keeps this red colour tween apart from the group-0 tweens that other builders
		// make.
		Tween<TweenColor>(icon, 3).to = Color.red;
		Set(gc, "storageParticles", icon, "Particles", typeof(ParticleSystem));
		Set(gc, "hiddenBugsHolder", panel, "HiddenBugs");
		// The leading '-' creates TutorialHand inactive. The hand sprite under it stays active
		// itself but is hidden through its parent.
		Set(gc, "tutorialHand", panel, "-TutorialHand/Sprt_TutHand", typeof(UISprite));
		// Passing a LabelText gives the label a GUI_Label that takes its text from the language
		// file.
		gc.tutorialLbl = Lbl(panel, "-Lbl_Tutorial", LabelText.Swipe);
		Set(gc, "bugTutHand", panel, "-Sprt_BugTutHand", typeof(UISprite), typeof(GUI_TutorialCircle));
	}

	static void FillFinished_Round(GUI_Control gc, GameObject c, GameObject panel)
	{
		GameObject score = Set(gc, "finishedScoreParent", panel, "Score");
		GameObject[] stars = new GameObject[5];
		for (int i = 0; i < stars.Length; i++)
		{
			// The stars are named Star_1 to Star_5, and starNo is the same 1-based number.
			stars[i] = Obj(score, "Star_" + (i + 1), typeof(GUI_Star));
			C<GUI_Star>(stars[i]).starNo = i + 1;
			// Grey until earned; GUI_Star lights it and shows its glow.
			GameObject sprt = Obj(stars[i], "Sprt_Star", typeof(UISprite));
			Play(sprt);
			Tween<TweenScale>(sprt);
			Tween<TweenAlpha>(sprt);
			Obj(stars[i], "-ScoreGlow", typeof(UISprite));
			Obj(stars[i], "StarParticle", typeof(ParticleSystem));
		}
		// SetAll turns each object into the field's element type, adding that component when the
		// element type is a component.
		SetAll(gc, "finishedStars", stars);
		Set(gc, "caughtBugsLabel", score, "Lbl_CaughtBugs", typeof(UILabel));
		GameObject time = Set(gc, "timeCounter", score, "Time");
		GUI_TimeCounter tc = C<GUI_TimeCounter>(time);
		tc.timeLabel = C<UILabel>(Obj(time, "Lbl_Time"));
		tc.clockHand = Obj(time, "ClockHand").transform;
		tc.clockTweener = Play(time);
		tc.clockSpeed = 20f;
		GameObject best = Set(gc, "bestScore", score, "-BestScore");
		GUI_BestScore bs = C<GUI_BestScore>(best);
		bs.bestLabel = C<UILabel>(Obj(best, "Lbl_Best"));
		bs.newBestSign = Obj(best, "-Sprt_NewBest", typeof(UISprite));
		Set(gc, "caughtBugsSpawner", score, "CaughtBugs", typeof(GUI_Star));
		// The true argument includes inactive children, so every GUI_Star under Score gets a fresh
		// empty list. That means the five stars and the CaughtBugs object set just above.
		foreach (GUI_Star st in score.GetComponentsInChildren<GUI_Star>(true)) st.myAwardedBugs = new List<GameObject>();
		Obj(score, "CaughtBugs/StarParticle", typeof(ParticleSystem));
		GameObject store = Set(gc, "storageAtFinished", panel, "Storage", typeof(UISprite));
		Play(store);
		Tween<TweenColor>(store, 3).to = Color.red;
		// Storage and Home are plain objects here. Only Restart is built as a button, and it sends
		// the "Restart" event.
		SetAll(gc, "finishButtons", Obj(panel, "Btn_Storage"), Obj(panel, "Btn_Home"), Btn(panel, "Btn_Restart", "Restart"));
		Set(gc, "storageTutHand", panel, "Btn_Storage/-Sprt_StorageTutHand", typeof(UISprite));
		SetAll(gc, "bugRejectersFinished", Obj(panel, "Rejecter_1", typeof(Animation)), Obj(panel, "Rejecter_2", typeof(Animation)));
		// Each rejecter's Animation gets an empty clip named "Reject".
		foreach (GameObject r in gc.bugRejectersFinished) r.animation.clip = new AnimationClip { name = "Reject" };
	}

	static void FillStorage(GUI_Control gc, GameObject c, GameObject panel)
	{
		// The InputController has to be on GUI_Control's own object already. If it is null, the
		// Set calls that target it fail.
		InputController ic = gc.GetComponent<InputController>();
		GUI_Storage st = C<GUI_Storage>(c);
		st.storageTutMessage = Popup(panel, "-Sprt_StorageTutMessage", false);
		Lbl(st.storageTutMessage, "Lbl_Message", LabelText.CollectBugs);
		st.itemLockedTut = Obj(panel, "-Sprt_ItemLocked", typeof(UISprite));
		st.itemGetTut = Obj(panel, "-Sprt_ItemGet", typeof(UISprite));
		// The dimmer fades in instead of scaling.
		Popup(panel, "-Dimmer", true);
		GameObject sv = Set(gc, "bugScrollView", panel, "ScrollView", typeof(UIScrollView));
		UIScrollView view = C<UIScrollView>(sv);
		view.verticalScrollBar = Set(gc, "bugScrollBar", panel, "ScrollBar").GetComponent<UIScrollBar>();
		view.scrollHeight = 2000f;
		Set(gc, "guiBugsHolder", sv, "GuiBugs");
		Set(gc, "bugsLimitTop", sv, "Limit_Top");
		Set(gc, "bugsLimitBottom", sv, "Limit_Bottom");
		// The bugs' look-at point sits 1000 units back along z from the panel.
		Set(gc, "guiBugsLookAt", panel, "BugsLookAt").transform.localPosition = new Vector3(0f, 0f, -1000f);
		// This writes to the InputController's field, not to GUI_Control's.
		GameObject area = Set(ic, "scrollCollider", panel, "ScrollArea", typeof(UISprite), typeof(BoxCollider));
		C<UIDragScrollView>(area).scrollView = view;
		UIWidget w = C<UISprite>(area);
		// UiHit tests touches against the widget's rectangle, so this size decides the area where
		// the drag can start.
		w.width = 1280; w.height = 720;
		Set(ic, "fingerParticles", panel, "FingerParticles", typeof(ParticleSystem));
		// The UILabel passed to Popup stops it from adding a sprite. The empty path then makes Lbl
		// work on that same object.
		gc.noComboLbl = Lbl(Popup(panel, "-Lbl_NoCombo", false, typeof(UILabel)), "", LabelText.NoCombo);
		StorageTut(Set(gc, "storageBugTut", panel, "-StorageBugTut", typeof(UISprite)));
		GameObject clear = Set(gc, "clearLabel", panel, "-Lbl_Clear", typeof(UILabel));
		Play(clear);
		Set(gc, "clearanceCoinsLbl", clear, "Lbl_Coins", typeof(UILabel));
		Set(gc, "clearanceGemsLbl", clear, "Lbl_Gems", typeof(UILabel));
		Set(gc, "clearanceGemIcon", clear, "-Sprt_Gem", typeof(UISprite));
		Set(gc, "discoStuff", panel, "-DiscoStuff");
		Set(gc, "coinGainEffect", panel, "-CoinGain").GetComponent<GUI_CoinGainEffect>().coinsLabel = C<UILabel>(Obj(panel, "-CoinGain/Lbl_Coins"));
		Btn(panel, "Btn_Back", "Back");
		// The scroll back after a clear runs at about the pace of the scroll out before it (0.45 a second).
		gc.storageClearingSpeed = 1500f;

		// The grid's prefabs and materials, as the scene's references to project assets.
		GameObject cell = EngineLoop.Prefab("BugCell");
		// This adds GUI_BugCell to the loaded prefab itself, so every cell made from it carries
		// one.
		C<GUI_BugCell>(cell);
		gc.bugCell = cell;
		GameObject tr = EngineLoop.Prefab("BugTransformer");
		C<GUI_BugTransformer>(tr).visibilator = C<GUI_Visibilator>(tr);
		gc.bugTransformer = tr;
		GameObject coin = EngineLoop.Prefab("BugCoin");
		// The coin's sprite child is "ItemSprite", while the storage item uses "-ItemSprite".
		CoinParts(coin, "ItemSprite").visibilator = C<GUI_Visibilator>(coin);
		C<MeshRenderer>(coin);
		gc.bugCoin = coin;
		// Each material is named after the GUI_Control field that holds it, and the field is set
		// by reflection. A name with no matching public field makes GetField return null, and the
		// call then throws.
		foreach (string m in new[] { "bugCoinMtl", "bugCoinActiveMtl", "realCoinMtl", "bugGemMtl", "bugGemActiveMtl", "realGemMtl" })
			typeof(GUI_Control).GetField(m).SetValue(gc, new Material(Shader.Find("Coin")) { name = m });
	}

	// The storage tutorial's hand: its tween runs to and fro along the first row of bugs; the hand
	// up the fifth column waits beside it.
	static void StorageTut(GameObject tut)
	{
		GameObject row = Obj(tut, "Sprt_TutHand", typeof(UISprite), typeof(TweenPosition));
		C<GUI_StorageTut>(row).verticalHand = Obj(tut, "-Sprt_TutHandColumn", typeof(UISprite));
		// PingPong makes the hand's position tween run to and fro instead of once.
		row.GetComponent<TweenPosition>().style = UITweener.Style.PingPong;
	}

	// A storage slot (GUI_BugCoin): the item's picture and amount, its glow and collider.
	static GUI_BugCoin CoinParts(GameObject go, string sprite)
	{
		// Only the parts are made here. The slot is returned so callers can set anything more on
		// it.
		GUI_BugCoin bc = C<GUI_BugCoin>(go);
		bc.itemSprite = C<UI2DSprite>(Obj(go, sprite));
		bc.itemAmtLbl = C<UILabel>(Obj(go, "Lbl_ItemAmt"));
		bc.glow = Obj(go, "-Glow", typeof(MeshRenderer));
		// The sphere collider goes on the slot's root object.
		C<SphereCollider>(go);
		return bc;
	}
}
