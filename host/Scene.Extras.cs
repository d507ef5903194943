// The screens that lead out of the game: the rate screen, the age gate, the cross-promotion and
// more-games screens with the promotion reader, and the photoshoot result.
using UnityEngine;

public static partial class Scene
{
	// Where the promotion reader reads its list (both its free and premium address); unset, the
	// reader keeps its own addresses.
	public static string PromoListUrl;
	// The address of GUI_Control's connection check; unset, it keeps its own.
	public static string ConnectionCheckUrl;

	static void FillMainMenu_Extras(GUI_Control gc, GameObject c, GameObject panel)
	{
		Popup(panel, "Carousel/Carrier/Btn_MoreGames/-Sprt_NoConnection", true);
	}

	static void FillRate(GUI_Control gc, GameObject c, GameObject panel)
	{
		GUI_RateDialog rd = C<GUI_RateDialog>(panel);
		Lbl(panel, "Lbl_RateUs", LabelText.RateUs);
		rd.rateLbl = Lbl(panel, "Lbl_RateText", LabelText.RateText);
		rd.thanxLbl = Obj(panel, "-Sprt_Thanks", typeof(UISprite));
		Lbl(Btn(panel, "Btn_Yes", "DoRate"), "Lbl", LabelText.Yes);
		Lbl(Btn(panel, "Btn_Later", "CancelRate"), "Lbl", LabelText.Later);
	}

	// The swipe area covers the screen; the gate sends Back itself when its time is up.
	static void FillAgeProtection(GUI_Control gc, GameObject c, GameObject panel)
	{
		GUI_AgeProtection ap = C<GUI_AgeProtection>(c);
		ap.apLabel = Lbl(panel, "Lbl_Swipe", LabelText.Swipe);
		GameObject area = Obj(panel, "SwipeArea", typeof(UISprite), typeof(BoxCollider));
		UIWidget w = area.GetComponent<UIWidget>();
		w.width = Screen.width; w.height = Screen.height;
		ap.swipeDetector = C<GUI_SwipeDetect>(area);
	}

	static void FillCrossPromo(GUI_Control gc, GameObject c, GameObject panel)
	{
		C<GUI_CrossPromo>(c).promoTexture = C<UITexture>(Btn(panel, "Txtr_Promo", "OpenAppPage", int.MinValue, typeof(UITexture)));
		Btn(panel, "Btn_Back", "Back");
	}

	static void FillMoreGames(GUI_Control gc, GameObject c, GameObject panel)
	{
		GUI_CrossPromoReader reader = C<GUI_CrossPromoReader>(Obj(gc.gameObject, "CrossPromoReader"));
		if (PromoListUrl != null) reader.freeUrl = reader.premiumUrl = PromoListUrl;
		GUI_Carousel car = C<GUI_MoreGames>(c).myCarousel = Carousel(null, null, panel, "-Carousel");
		Swipeable(car);
		GameObject promo = Btn(car.carrier.gameObject, "Promo_01", "OpenAppPage", int.MinValue, typeof(UITexture), typeof(GUI_CarouselBtn), typeof(GUI_MoreGamesBtn));
		SetAll(car, "orderedButtons", promo);
		Btn(panel, "Btn_Back", "Back");
	}

	static void FillPhotoshootResult(GUI_Control gc, GameObject c, GameObject panel)
	{
		Obj(panel, "PhotoshootTexture/PhotoshootBackground", typeof(UISprite));
		C<UITexture>(Obj(panel, "PhotoshootTexture"));
		Btn(panel, "Btn_Share", "SharePhotoshoot");
		Btn(panel, "Btn_Back", "Back");
	}
}
