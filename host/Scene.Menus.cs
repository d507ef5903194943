// The menus' second ways in: buttons that reach a screen by the other name its code has
// (GemStoreCont, CoinStoreCont, ItemStoreCont from play, PauseGame, GoBack, MainMenuCont), the
// settings' button labels and a lock over each priced monster's price.
using UnityEngine;

public static partial class Scene
{
	static void FillInGame_Menus(GUI_Control gc, GameObject c, GameObject panel)
	{
		Btn(panel, "Btn_PauseGame", "PauseGame").transform.localPosition = new Vector3(-560f, -300f, 0f);
		Btn(panel, "Btn_AddCoins", "CoinStoreCont").transform.localPosition = new Vector3(-350f, 300f, 0f);
		Btn(panel, "Btn_AddGems", "GemStoreCont").transform.localPosition = new Vector3(-130f, 300f, 0f);
		Btn(panel, "Btn_AddItems", "ItemStoreCont").transform.localPosition = new Vector3(350f, 300f, 0f);
	}

	static void FillPause_Menus(GUI_Control gc, GameObject c, GameObject panel)
	{
		Lbl(panel, "Btn_Resume/Lbl_Resume", LabelText.Resume);
		Lbl(panel, "Btn_Home/Lbl_Home", LabelText.Home);
		Btn(panel, "Btn_GoBack", "GoBack");
		Btn(panel, "Btn_MainMenu", "MainMenuCont");
	}

	static void FillSettings_Menus(GUI_Control gc, GameObject c, GameObject panel)
	{
		Lbl(panel, "Btn_Music/Lbl_Music", LabelText.Music);
		Lbl(panel, "Btn_Sfx/Lbl_Sfx", LabelText.Sound);
	}

	static void FillMonsters_Menus(GUI_Control gc, GameObject c, GameObject panel)
	{
		for (int n = 2; n <= 6; n++) Obj(panel, "Btn_Monster" + n + "/Lbl_Price/Sprt_Lock", typeof(UISprite));
	}

	static void FillrSUR_Menus(GUI_Control gc, GameObject c, GameObject panel)
	{
		Lbl(gc.rusrYes.gameObject, "Lbl_Yes", LabelText.Yes);
		Lbl(gc.rusrNo.gameObject, "Lbl_No", LabelText.No);
	}
}
