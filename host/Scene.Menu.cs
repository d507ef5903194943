// The menu scene's objects: the managers every level holds, and "UI Root" with GUI_Control,
// InputController, the GUI camera, the dimmer, the coin headers and one container per Containers
// value (in the enum's order), each filled by the Fill<Name>* methods of the Scene parts.
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

public static partial class Scene
{
	// "__UberManager" survives level loads (DontDestroyOnLoad), and with it the services beside
	// it, found by name: music, ads, sharing, the carriers' billing and their callbacks.
	static void Managers()
	{
		// When Root gives null, the method stops here, so no service children are added and
		// UberData is not called.
		GameObject um = Root("__UberManager", typeof(UberManager), typeof(GUI_LabelReader));
		if (um == null) return;
		// UberData fills the materials and monster definitions. ConsumableDefs later reaches
		// "ConsumableItemsManager" under this object by that exact name, so that child's name must
		// not change.
		UberData(um.GetComponent<UberManager>());
		AudioSource music = C<AudioSource>(Obj(um, "MusicManager", typeof(MusicPlayer)));
		MusicPlayer tracks = music.GetComponent<MusicPlayer>();
		music.loop = true;
		// One clip object is both the source's clip and MusicPlayer.defaultMusic. The disco clip
		// is only stored on the player.
		music.clip = tracks.defaultMusic = new AudioClip { name = "music", length = 60f };
		tracks.discoMusic = new AudioClip { name = "disco", length = 30f };
		Obj(um, "AdManager", typeof(AdsonViewer));
		Obj(um, "ChinaShare", typeof(ChinaShare));
		Obj(um, "ChineseIAPsManager", typeof(ChineseIAPsManager), typeof(SIM_Manager));
		// The two carriers' callback objects hold the same component and differ only by name.
		Obj(um, "ChinamobileIAPCallback", typeof(ChineseIAPCallback));
		Obj(um, "ChinaunicomIAPCallback", typeof(ChineseIAPCallback));
		Obj(um, "TOMCallback", typeof(TOMCallback), typeof(TOMHelper));
		Obj(um, "WCOMCallback", typeof(WCOMCallback));
		Obj(um, "Photoshooter", typeof(Photoshooter));
		Obj(um, "ConsumableItemsManager", typeof(ConsumableItems));
	}

	static void UiRoot()
	{
		GameObject root = Root("UI Root", typeof(GUI_Control), typeof(InputController));
		if (root == null) return;
		root.layer = UiLayer;
		// With orthographicSize 1 the camera sees 2 world units tall. At a screen height of 1080
		// the scale is 2/1080, so a widget 1080 units high spans the full screen.
		// FillAgeProtection relies on this when it sizes its swipe area to Screen.width by
		// Screen.height.
		root.transform.localScale = Vector3.one * (2f / Screen.height);
		GUI_Control gc = root.GetComponent<GUI_Control>();
		InputController ic = root.GetComponent<InputController>();
		gc.HDresLimit = 1000;
		// A null here keeps the component's own connection check address.
		if (ConnectionCheckUrl != null) gc.connectionCheckUrl = ConnectionCheckUrl;
		ic.swipeScreenLimitRelative = 10f;

		GameObject cam = Obj(root, "Camera", typeof(Camera), typeof(UICamera));
		Camera gcam = cam.GetComponent<Camera>();
		gcam.orthographic = true;
		gcam.orthographicSize = 1f;
		gcam.nearClipPlane = -10f; // a UI camera's: its rays start in front of the flat UI (and the storage's bugs)
		// GUI_Control and InputController are given the same camera.
		gc.nGuiCam_ = gcam;
		ic.nguiCam = gcam;
		gc.referenceAtlas = C<UIAtlas>(Obj(root, "-ReferenceAtlas"));

		GameObject dim = Set(gc, "dimmer", cam, "Dimmer", typeof(UIPlayTween), typeof(UITexture));
		// The dimmer's alpha tween ends at 0.
		Tween<TweenAlpha>(dim, 0, 1f).to = 0f;
		foreach (string p in new[] { "Panel_Dimmer/Txtr_Background", "Panel_Dimmer/Txtr_Logo", "Panel_Dimmer/Txtr_Logo/-Txtr_CN_small_imp" })
			Obj(dim, p, typeof(UITexture));

		// Coin headers that menus show beside them (GUI_FvHeaderMod picks one by UberManager.fv).
		GameObject coins = Obj(cam, UberManager.fv ? "-Header_Coins" : "Header_Coins", typeof(UIPlayTween));
		GameObject coinsGems = Obj(cam, UberManager.fv ? "Header_CoinsGems" : "-Header_CoinsGems", typeof(UIPlayTween));
		// Both headers share one spot, since only one is meant to be visible.
		coins.transform.localPosition = coinsGems.transform.localPosition = new Vector3(400f, 320f, 0f);
		Set(gc, "coinLabel", coins, "Lbl_Coins", typeof(UIPlayTween));
		Btn(coins, "Btn_AddCoins", "CoinStoreCont");
		// Each header's coin label is bound to its own GUI_Control field: coinLabel and
		// coinLabelFv.
		Set(gc, "coinLabelFv", coinsGems, "Lbl_Coins", typeof(UIPlayTween));
		Obj(coinsGems, "Lbl_Gems", typeof(UILabel), typeof(GUI_GemsLabel));
		Btn(coinsGems, "Btn_AddGems", "GemStoreCont");

		// The "not enough coins" message, shown over any screen.
		gc.noCoinsDimmer = Popup(cam, "-NoCoins_Dimmer", true, typeof(BoxCollider));
		// The dimmer gets a BoxCollider; the message sprite does not. The sprite is the parent of
		// the label and the OK button.
		GameObject sprt = gc.noCoinsSprt = Popup(cam, "-Sprt_NoCoins", false);
		gc.noCoinsLbl = Lbl(sprt, "Lbl_NoCoins", LabelText.NoCoins);
		Btn(sprt, "Btn_Ok", "HideNoCoins");

		List<GameObject> containers = new List<GameObject>();
		// Each list index is later read as (int)c, so Containers must number its values 0, 1, 2…
		// with no gaps or repeats.
		foreach (Containers c in Enum.GetValues(typeof(Containers))) containers.Add(Container(cam, c.ToString()));
		SetAll(gc, "menuContainers", containers.ToArray());
		gc.backgroundContainer = containers[(int)Containers.Background];
		// Fill methods are found by name through reflection, including those in the other Scene
		// parts.
		MethodInfo[] fills = typeof(Scene).GetMethods(BindingFlags.Static | BindingFlags.NonPublic | BindingFlags.Public);
		// Sorting by ordinal name runs a container's base Fill method before its suffixed ones,
		// because a prefix sorts first. For InGame the order is FillInGame, FillInGame_Menus,
		// FillInGame_Xray. FillInGame_Xray needs the GUI_Xray that FillInGame put on XrayGraphics.
		// FillrSUR_Menus needs gc.rusrYes, which FillrSUR sets.
		Array.Sort(fills, (a, b) => string.CompareOrdinal(a.Name, b.Name));
		// Containers are filled in enum order. Within each one, names match exactly or as
		// "Fill<name>_…", so FillMainMenu never picks up a method such as FillMainMenuX.
		foreach (Containers c in Enum.GetValues(typeof(Containers)))
			foreach (MethodInfo m in fills)
				if (m.Name == "Fill" + c || m.Name.StartsWith("Fill" + c + "_"))
					m.Invoke(null, new object[] { gc, containers[(int)c], containers[(int)c].transform.Find("Panel_" + c).gameObject });
	}

	/// <summary>
	/// Entries are matched against Containers value names.
	/// </summary>
	static readonly string[] NoBackground = { "InGame", "Pause", "Finished", "PhotoshootResult" };
	static readonly string[] WithLogo = { "MainMenu", "Loading" };

	// Container_<name> (GUI_Container, its UIPlayTween and slide tween) with Panel_<name> as its
	// first panel. The background starts shown; the others start hidden (Start shows the main menu).
	static GameObject Container(GameObject cam, string name)
	{
		// Only Background lacks the "-" prefix, so it alone starts shown.
		GameObject go = Obj(cam, (name == "Background" ? "" : "-") + "Container_" + name,
			typeof(GUI_Container), typeof(UIPlayTween));
		Tween<TweenPosition>(go, 0, 0.3f);
		GameObject panel = Obj(go, "Panel_" + name);
		// A title label is added only when LabelText has a member with the container's name.
		if (Enum.TryParse(name, out LabelText title)) Lbl(panel, "Lbl_Title", title);
		GUI_Container gcon = go.GetComponent<GUI_Container>();
		SetAll(gcon, "myPanels", panel);
		// Header later gives the menus that call it their coin header here.
		SetAll(gcon, "additionalContainers");
		// Example: "Pause" is at index 1, so displayBackground is false. "Settings" gives -1, so
		// it is true.
		gcon.displayBackground = Array.IndexOf(NoBackground, name) < 0;
		gcon.displayLogo = Array.IndexOf(WithLogo, name) >= 0;
		gcon.removePreviousContainer = true;
		return go;
	}

	// The coin header beside a menu, as the build's scene holds it (GUI_FvHeaderMod sets it again
	// at its Start, after the first switch to the menu has read it).
	static void Header(GameObject container)
	{
		// Header expects the container to sit directly under the camera, where the coin headers
		// were made.
		Transform cam = container.transform.parent;
		GUI_FvHeaderMod mod = C<GUI_FvHeaderMod>(container);
		mod.coinHeader = cam.Find("Header_Coins").GetComponent<UIPlayTween>();
		mod.coinGemHeader = cam.Find("Header_CoinsGems").GetComponent<UIPlayTween>();
		// The header matching UberManager.fv is the one the container shows alongside itself.
		SetAll(container.GetComponent<GUI_Container>(), "additionalContainers", (UberManager.fv ? mod.coinGemHeader : mod.coinHeader).gameObject);
	}

	static void StorageLabel(GUI_Control gc, string field, GameObject parent, string path)
	{
		GameObject l = Set(gc, field, parent, path, typeof(GUI_StorageLabel));
		// Scale and colour both ping-pong over 0.5.
		Tween<TweenScale>(l, 0, 0.5f).style = UITweener.Style.PingPong;
		Tween<TweenColor>(l, 0, 0.5f).style = UITweener.Style.PingPong;
		GUI_StorageLabel s = C<GUI_StorageLabel>(l);
		// The "check back later" label is a sibling of the storage label under the same parent,
		// not its child.
		s.checkBackLtr = Obj(l.transform.parent.gameObject, "-Lbl_CheckBackLater", typeof(UILabel), typeof(UIPlayTween));
	}

	static void FillBackground(GUI_Control gc, GameObject c, GameObject panel)
	{
		GUI_Background bg = C<GUI_Background>(c);
		bg.mainBackground = Obj(panel, "Txtr_Background", typeof(UITexture));
		// The storage background starts hidden and the main background starts shown.
		bg.storageBackground = Obj(panel, "-Txtr_StorageBackground", typeof(UITexture));
		bg.logo = Obj(panel, "Txtr_Logo", typeof(UITexture));
		Tween<TweenAlpha>(bg.logo, 0, 0.3f);
		bg.chinaLogo = Obj(panel, "Txtr_Logo/-Txtr_ChinaLogo", typeof(UITexture));
	}

	static void FillMainMenu(GUI_Control gc, GameObject c, GameObject panel)
	{
		Header(c);
		GUI_MainMenuContainer mm = C<GUI_MainMenuContainer>(c);
		Btn(panel, "Btn_Monsters", "Monsters");
		Btn(panel, "Btn_Settings", "Settings");
		// The gem count label sits inside the gem store button and is bound to gc.gemsLabel.
		Set(gc, "gemsLabel", Btn(panel, "Btn_GemStore", "GemstoreMenu"), "Lbl_Gems", typeof(UIPlayTween), typeof(GUI_GemsLabel));
		Btn(panel, "Btn_CoinStore", "CoinstoreMenu");
		Btn(panel, "Btn_ItemStore", "ItemStoreMenu");
		// The main menu, in-game and finished storage labels each bind to their own GUI_Control
		// field through StorageLabel.
		StorageLabel(gc, "storageLblAtMainMenu", Btn(panel, "Btn_Storage", "Storage"), "Lbl_Storage");
		Btn(panel, "-Btn_Rate", "RateButton");
		mm.facebookBtn = Btn(panel, "Btn_Facebook", "LikeFbPage");
		Btn(panel, "Btn_CrossPromo", "ShowCrossPromo");
		Btn(panel, "Carousel/Carrier/Btn_MoreGames", "MoreGamesMenu");
	}

	static void FillSettings(GUI_Control gc, GameObject c, GameObject panel)
	{
		// Each sound button sets one flag, music or sfx, to tell which setting it switches.
		C<GUI_SoundButtons>(Btn(panel, "Btn_Music", "Music")).music = true;
		C<GUI_SoundButtons>(Btn(panel, "Btn_Sfx", "Sfx")).sfx = true;
		gc.qualitySwitch = C<GUI_QualitySwitch>(Btn(panel, "Btn_Quality", "QualitySwitch", int.MinValue, typeof(UILabel)));
		// This makes Btn_Nm1 through Btn_Nm5, each calling the matching Nm method.
		for (int i = 1; i <= 5; i++) Btn(panel, "Btn_Nm" + i, "Nm" + i);
		Btn(panel, "Btn_Back", "Back");
	}

	static void FillMonsters(GUI_Control gc, GameObject c, GameObject panel)
	{
		Header(c);
		List<GameObject> buttons = new List<GameObject>();
		for (int n = 1; n <= 6; n++)
		{
			GameObject b = Btn(panel, "Btn_Monster" + n, "Monster", n, typeof(UITexture), typeof(GUI_MonsterBtnTex));
			// n = 3 gives "monster_03".
			C<GUI_MonsterBtnTex>(b).myTextureName = "monster_" + n.ToString("00");
			buttons.Add(b);
			// Monster 1 gets no lock or price. Monsters 2 to 6 do, matching FillMonsters_Menus,
			// which puts Sprt_Lock under Lbl_Price only for n = 2 to 6.
			if (n == 1) continue;
			GUI_MonsterLocks locks = C<GUI_MonsterLocks>(b);
			locks.monsterNo = n;
			locks.monsterPriceGo = Obj(b, "Lbl_Price", typeof(UILabel), typeof(GUI_MonsterPrice));
			locks.monsterGemPriceGo = Obj(b, "-Lbl_GemPrice", typeof(UILabel), typeof(GUI_MonsterPrice));
			locks.monsterUnlockedImgGo = Obj(b, "-Sprt_Unlocked", typeof(UISprite));
			C<GUI_MonsterPrice>(locks.monsterPriceGo).monsterNo = n;
			GUI_MonsterPrice gem = C<GUI_MonsterPrice>(locks.monsterGemPriceGo);
			gem.monsterNo = n;
			// The gemPrice flag is what separates the gem price label from the coin price label of
			// the same monster.
			gem.gemPrice = true;
		}
		SetAll(gc, "monsterSelectBtns", buttons.ToArray());
		Btn(panel, "Btn_Back", "Back");
	}

	static void FillrSUR(GUI_Control gc, GameObject c, GameObject panel)
	{
		Set(gc, "rusrLabel", panel, "Lbl_Rusr", typeof(UILabel));
		// FillrSUR_Menus labels these through gc.rusrYes and gc.rusrNo, so they must be set here
		// first.
		Set(gc, "rusrYes", Btn(panel, "Btn_Yes", ""), "");
		Set(gc, "rusrNo", Btn(panel, "Btn_No", "Back"), "");
	}

	static void FillPause(GUI_Control gc, GameObject c, GameObject panel)
	{
		// Resume sends Back.
		Btn(panel, "Btn_Resume", "Back");
		Btn(panel, "Btn_Home", "Home");
	}

	static void FillGemStore(GUI_Control gc, GameObject c, GameObject panel)
	{
		Header(c);
		GUI_GemStore gs = C<GUI_GemStore>(c);
		gs.itemsGrid = Obj(panel, "ItemGrid").transform;
		gs.kcShareDialog = Popup(panel, "-KcShareDialog", false);
		Lbl(gs.kcShareDialog, "Sprt_WinGems/Lbl_WinGems", LabelText.WinGems);
		Btn(gs.kcShareDialog, "Btn_Yes", "");
		Lbl(panel, "ItemGrid/Lbl_InAppInfo", LabelText.InAppInfo);
		Lbl(Popup(panel, "-Sprt_GotGems", false), "Lbl_GotGems", LabelText.GotGems);
		Popup(panel, "-Dimmer", true);
		Btn(panel, "Btn_Back", "Back");
	}

	static void FillCoinStore(GUI_Control gc, GameObject c, GameObject panel)
	{
		Header(c);
		C<GUI_CoinStore>(c);
		Lbl(Popup(panel, "-Sprt_GotCoins", false), "Lbl_GotCoins", null);
		Popup(panel, "-Dimmer", true);
		Btn(panel, "Btn_Back", "Back");
	}

	static void FillItemStore(GUI_Control gc, GameObject c, GameObject panel)
	{
		Header(c);
		GameObject msg = C<GUI_ItemStoreContainer>(c).message = Popup(panel, "-Sprt_Message", false);
		Lbl(msg, "Lbl_Message", LabelText.BuyForCoins);
		// Yes and No both send HideItemMessage; only Yes also carries GUI_ItemConfirmPchsButton.
		Btn(msg, "Btn_Yes", "HideItemMessage", 0, typeof(GUI_ItemConfirmPchsButton));
		Btn(msg, "Btn_No", "HideItemMessage", 0);
		Btn(panel, "Btn_Back", "Back");
	}

	static void FillInGame(GUI_Control gc, GameObject c, GameObject panel)
	{
		// The pause and storage buttons mirror each other at x = -560 and x = 560.
		// FillInGame_Menus places the other top-row buttons between them.
		Btn(panel, "Btn_Pause", "Pause").transform.localPosition = new Vector3(-560f, 300f, 0f);
		Set(gc, "coinLabelIngame", panel, "Lbl_Coins", typeof(UIPlayTween));
		Set(gc, "gemsLabelIngame", panel, "Lbl_Gems", typeof(UIPlayTween), typeof(GUI_GemsLabel));
		GameObject store = Btn(panel, "Btn_Storage", "Storage");
		store.transform.localPosition = new Vector3(560f, 300f, 0f);
		StorageLabel(gc, "storageLblAtInGame", store, "Lbl_Storage");
		Obj(panel, "-Confetti - Stars PS", typeof(ParticleSystem));
		Obj(panel, "-XrayGraphics", typeof(GUI_Xray));
		GUI_Carousel items = Carousel(gc, "itemCarousel", panel, "-ItemCarousel");
		items.itemCarousel = true;
		Obj(items.gameObject, "Carrier/-Item_Default", typeof(UISprite), typeof(BoxCollider), typeof(GUI_CarouselBtn), typeof(GUI_ItemSprite));
		// Example: "color_Eye" is bound to gc.color_Eye_Carousel at
		// "Customization/-color_Eye_Carousel".
		foreach (string k in new[] { "skins", "color_1", "color_2", "color_3", "color_Eye" }) Carousel(gc, k + "_Carousel", panel, "Customization/-" + k + "_Carousel");
		List<GameObject> acsrs = new List<GameObject>();
		// There is one accessory carousel per AcsrType value, kept in enum order, bound only as a
		// group through acsrsCarousels.
		foreach (AcsrType t in Enum.GetValues(typeof(AcsrType))) acsrs.Add(Carousel(null, null, panel, "Accessories/-Acsr" + t + "_Carousel").gameObject);
		SetAll(gc, "acsrsCarousels", acsrs.ToArray());
		GameObject tut = Obj(c, "-Panel_Tutorial");
		// This replaces the single panel Container gave InGame with the play panel and the
		// tutorial panel.
		SetAll(c.GetComponent<GUI_Container>(), "myPanels", panel, tut);
		GUI_AllTutorials all = C<GUI_AllTutorials>(tut);
		gc.tutorialSwitch = all;
		Slots(all, tut, "tut");
	}

	// A carousel (its buttons go on Carrier), bound to the GUI_Control field when given.
	static GUI_Carousel Carousel(GUI_Control gc, string field, GameObject parent, string path)
	{
		// Without a field the carousel is made but not bound, and gc is not used.
		GameObject go = field != null ? Set(gc, field, parent, path, typeof(GUI_Carousel)) : Obj(parent, path, typeof(GUI_Carousel));
		GUI_Carousel car = C<GUI_Carousel>(go);
		car.carrier = Obj(go, "Carrier").transform;
		car.sideBtnsOffset = 120f;
		car.centralBtnScale = car.centralBtnAlpha = car.sideBtnsAlpha = 1f;
		car.sideBtnsScale = 0.7f;
		car.snapSpeed = 3f;
		// Curves runs after the numbers are set and fills only curve fields that are still null.
		Curves(car);
		return car;
	}

	static void FillFinished(GUI_Control gc, GameObject c, GameObject panel)
	{
		StorageLabel(gc, "storageLblAtFinished", Btn(panel, "Btn_Storage", "Storage"), "Lbl_Storage");
		Btn(panel, "Btn_Home", "Home");
	}
}
