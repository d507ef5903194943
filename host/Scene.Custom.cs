// Customising the monster in play (GUI_IngameBtnsSetter on Panel_InGame: the customize and
// accessory buttons, the skin/colour/accessory menus, their carousels each with the first button
// that GUI_Carousel clones for the others, the buy message), the item carousel's button parts,
// the accessory prefabs' meshes; and the item store's items (GUI_HeldItem_Store).
using System;
using UnityEngine;

public static partial class Scene
{
	static void FillInGame_Custom(GUI_Control gc, GameObject c, GameObject panel)
	{
		GUI_IngameBtnsSetter s = C<GUI_IngameBtnsSetter>(panel);
		s.customizeBtn = Corner(Btn(panel, "-Btn_Customize", "ToggleCustomizationMenu"), -300f);
		s.acsrBtn = Corner(Btn(panel, "-Btn_Acsr", "ToggleAcsrMenu"), -220f);
		s.photoButton = Corner(Btn(panel, "-Btn_Photo", "NeekoPhotoshoot"), -140f);
		Obj(s.photoButton, "-Sprt_TutHand", typeof(UISprite));
		s.helpBtn = Corner(Btn(panel, "-Btn_Help", "Tutorial"), -60f);
		s.kamcordButton = Corner(Obj(panel, "-Btn_Kamcord"), 20f);
		s.storageBtn = Obj(panel, "Btn_Storage");
		s.coinsLabel = Obj(panel, "Lbl_Coins");
		s.gemsLabel = Obj(panel, "Lbl_Gems");
		s.coinsTwn = Tween<TweenAlpha>(Obj(panel, "-CoinsHolder"));
		s.topLeftHolderTwn = Tween<TweenAlpha>(Obj(panel, "TopLeft"));
		s.topRightHolderTwn = Tween<TweenAlpha>(Obj(panel, "TopRight"));

		// The skin and colour menu: a button per carousel on a holder sliding in from the left.
		GameObject cust = Holder(panel, "CustomizationBtns", -500f, 0f);
		s.customizationBtnsHolderTwn = cust.GetComponent<UIPlayTween>();
		s.skinsBtn = Btn(cust, "Btn_Skins", "SwitchToSkinCustomization");
		s.skinSelectionIndicator = Obj(s.skinsBtn, "-Sprt_Indicator", typeof(UISprite));
		s.skinTutSelect = Obj(s.skinsBtn, "-Sprt_TutSelect", typeof(UISprite));
		string[] groups = { "1", "2", "3", "Eye" };
		GameObject[] colorBtns = new GameObject[4], colorTuts = new GameObject[4];
		for (int i = 0; i < 4; i++)
		{
			string n = i < 3 ? "0" + groups[i] : groups[i];
			GameObject b = colorBtns[i] = Btn(cust, "Btn_Color_" + groups[i], "SwitchToColor_" + groups[i] + "_Customization", int.MinValue, typeof(UIPlaySound));
			Obj(b, "SprtColor_" + n, typeof(UISprite));
			Obj(b, "SprtNoColor_" + n, typeof(UISprite));
			colorTuts[i] = Obj(b, "-Sprt_TutSelect", typeof(UISprite));
		}
		s.colors_1_Btn = colorBtns[0]; s.colors_2_Btn = colorBtns[1]; s.colors_3_Btn = colorBtns[2]; s.colors_Eye_Btn = colorBtns[3];
		s.colorSelectTuts = colorTuts;
		s.selectionIndicator = Tween<TweenPosition>(Obj(cust, "-SelectionIndicator", typeof(UISprite)));
		GUI_Carousel[] custom = { gc.skins_Carousel.GetComponent<GUI_Carousel>(), gc.color_1_Carousel.GetComponent<GUI_Carousel>(),
			gc.color_2_Carousel.GetComponent<GUI_Carousel>(), gc.color_3_Carousel.GetComponent<GUI_Carousel>(), gc.color_Eye_Carousel.GetComponent<GUI_Carousel>() };
		UITweener[] custTwns = new UITweener[5];
		for (int i = 0; i < 5; i++)
		{
			custTwns[i] = Movable(custom[i]);
			GameObject b = CarouselBtn(custom[i], i == 0 ? "Skin_01" : "Color_01", i == 0 ? typeof(GUI_SkinBtn) : typeof(GUI_ColorBtn), s);
			if (i == 0) b.GetComponent<GUI_SkinBtn>().mySkinSprite = b.GetComponent<UISprite>();
			else
			{
				GUI_ColorBtn cb = b.GetComponent<GUI_ColorBtn>();
				cb.colorGroup = i;
				Set(cb, "myColorSprite", b, "Sprt_Color", typeof(UISprite));
			}
		}
		s.skinCarouselTwn = custTwns[0]; s.color_1_CarouselTwn = custTwns[1]; s.color_2_CarouselTwn = custTwns[2]; s.color_3_CarouselTwn = custTwns[3]; s.color_Eye_CarouselTwn = custTwns[4];

		// The accessory menu: a slot button per AcsrType, half on each side, and a carousel per slot.
		GameObject left = Holder(panel, "AcsrLeft", -500f, 0f), right = Holder(panel, "AcsrRight", 380f, -40f);
		s.leftHolderTwn = left.GetComponent<UIPlayTween>();
		s.rightHolderTwn = right.GetComponent<UIPlayTween>();
		int slots = gc.acsrsCarousels.Length;
		s.acsrSelectBtns = new GameObject[slots];
		s.acsrCarouselSlInds = new GameObject[slots];
		s.acsrCarouselTwns = new UITweener[slots];
		for (int i = 0; i < slots; i++)
		{
			GameObject b = s.acsrSelectBtns[i] = Btn(i < slots / 2 ? left : right, "Btn_Acsr" + (AcsrType)i, "SwitchToAcsrCustomization", i);
			s.acsrCarouselSlInds[i] = Obj(b, "-Sprt_SlotIndicator", typeof(UISprite));
			GUI_Carousel car = gc.acsrsCarousels[i].GetComponent<GUI_Carousel>();
			s.acsrCarouselTwns[i] = Movable(car);
			Set(CarouselBtn(car, "Acsr_01", typeof(GUI_AcsrBtn), s).GetComponent<GUI_AcsrBtn>(), "myAcsrSprite", car.orderedButtons[0], "Sprt_Acsr", typeof(UISprite));
		}
		s.acsrSelectionIndicator = Obj(panel, "-AcsrSelectionIndicator", typeof(UISprite));

		// The offer to buy what a carousel shows; Yes buys it (GUI_ItemConfirmPchsButton).
		s.message = Popup(panel, "-Sprt_IngameMessage", false);
		Lbl(s.message, "Lbl_Message", LabelText.BuyForCoins);
		Btn(s.message, "Btn_Yes", "HideIngameMessage", 0, typeof(GUI_ItemConfirmPchsButton));
		Btn(s.message, "Btn_No", "HideIngameMessage", 0);

		// The item carousel: its default button shows an owned item's picture and amount.
		GUI_Carousel items = gc.itemCarousel.GetComponent<GUI_Carousel>();
		s.itemCarouselTween = Movable(items);
		GameObject item = Obj(items.gameObject, "Carrier/Item_Default");
		C<UI2DSprite>(item);
		item.GetComponent<GUI_ItemSprite>().amountLbl = C<UILabel>(Obj(item, "Lbl_Amount"));
		C<GUI_ItemCarouselTut>(items.gameObject).selectTut = Obj(items.gameObject, "-Sprt_SelectTut", typeof(UISprite));

		// The accessory prefabs the monster borrows a mesh and material from (the glasses' glass
		// is their first child).
		foreach (string q in new[] { "_HD", "_SD" })
			foreach (string p in new[] { "Acsr_Gloves", "Acsr_Hat", "Acsr_Glasses" })
			{
				GameObject pfab = (GameObject)Resources.Load("AccessoriesPfabs/" + p + q);
				Obj(pfab, "", typeof(MeshFilter), typeof(MeshRenderer));
				if (p == "Acsr_Glasses") Obj(pfab, "Glass", typeof(MeshFilter), typeof(MeshRenderer));
			}
	}

	static GameObject Corner(GameObject go, float y)
	{
		go.transform.localPosition = new Vector3(560f, y, 0f);
		return go;
	}

	// A holder of menu buttons that a UIPlayTween slides in from the screen's edge.
	static GameObject Holder(GameObject panel, string name, float x, float y)
	{
		GameObject go = Obj(panel, "-" + name, typeof(UIPlayTween));
		TweenPosition tw = Tween<TweenPosition>(go);
		tw.from = new Vector3(x * 1.6f, y, 0f);
		tw.to = go.transform.localPosition = new Vector3(x, y, 0f);
		return go;
	}

	// A carousel at the bottom of the screen and the tween that opens it.
	static UITweener Movable(GUI_Carousel car)
	{
		GameObject go = Swipeable(car);
		go.transform.localPosition = new Vector3(0f, -300f, 0f);
		TweenScale tw = Tween<TweenScale>(go);
		tw.from = new Vector3(1f, 0.1f, 1f);
		return tw;
	}

	// A carousel that swipes and taps reach (its tagged collider), one button width per finger width.
	static GameObject Swipeable(GUI_Carousel car)
	{
		GameObject go = car.gameObject;
		go.tag = "Carousel";
		C<BoxCollider>(go).size = new Vector3(600f, 120f, 1f);
		UIWidget w = C<UISprite>(go);
		w.width = 600; w.height = 120;
		car.swipeSpeed = 600f;
		car.swipeMultiplier = 360f / car.sideBtnsOffset;
		return go;
	}

	// A carousel's first button with its price (coin or gem icon and amount) for the panel.
	static GameObject CarouselBtn(GUI_Carousel car, string name, Type kind, GUI_IngameBtnsSetter s)
	{
		GameObject b = Obj(car.gameObject, "Carrier/" + name, typeof(UISprite), typeof(BoxCollider), typeof(GUI_CarouselBtn), kind);
		Component k = b.GetComponent(kind);
		Set(k, "myPriceParent", b, "-Price");
		Set(k, "myCoinIcon", b, "Price/Sprt_Coin", typeof(UISprite));
		Set(k, "myGemIcon", b, "Price/Sprt_Gem", typeof(UISprite));
		Set(k, "myPriceLbl", b, "Price/Lbl_Price", typeof(UILabel));
		kind.GetField("myPanel").SetValue(k, s);
		SetAll(car, "orderedButtons", b);
		return b;
	}

	static void FillItemStore_Custom(GUI_Control gc, GameObject c, GameObject panel)
	{
		GUI_ItemStoreContainer store = c.GetComponent<GUI_ItemStoreContainer>();
		GameObject grid = Obj(panel, "ItemGrid");
		grid.transform.localPosition = new Vector3(0f, 100f, 0f);
		var defs = ConsumableDefs();
		store.heldItems = new GUI_HeldItem_Store[defs.Count];
		for (int i = 0; i < defs.Count; i++)
		{
			GameObject b = Obj(grid, "Item_" + defs[i].name, typeof(UI2DSprite), typeof(BoxCollider), typeof(GUI_HeldItem_Store));
			b.transform.localPosition = new Vector3((i - (defs.Count - 1) / 2f) * 220f, 0f, 0f);
			b.GetComponent<UIWidget>().SetDimensions(200, 200);
			Play(b);
			Tween<TweenScale>(b).from = Vector3.one * 1.2f;
			Lbl(b, "Sprt_ItemAmtBkgnd/Lbl_ItemAmt", null);
			C<UISprite>(Obj(b, "Sprt_ItemAmtBkgnd"));
			(store.heldItems[i] = b.GetComponent<GUI_HeldItem_Store>()).itemIndex = defs[i].itemIndex;
		}
	}
}
