// The gem store's items (GUI_GemItemButton: the three carrier gem packs, the app wall, the WeChat
// share, a video for reward) and the award screens the free gems end on.
using UnityEngine;

public static partial class Scene
{
	static void FillGemStore_Items(GUI_Control gc, GameObject c, GameObject panel)
	{
		GameObject grid = c.GetComponent<GUI_GemStore>().itemsGrid.gameObject;
		for (int i = 0; i < ChineseIAPsManager.chineseIaps.Count; i++)
			GemItem(grid, "Btn_Gems" + ChineseIAPsManager.chineseIaps[i].gems, GemItemType.InAppProduct, i).awardGems = ChineseIAPsManager.chineseIaps[i].gems;
		GemItem(grid, "Btn_Wandoujia", GemItemType.RewardedAction, 0);
		GemItem(grid, "Btn_WeChat", GemItemType.ShareKamcord, 0);
		Btn(panel, "Btn_VideoReward", "ShowVideoForReward");
	}

	// A store item as the button sets it up: title, price, gem count and action icon with its label.
	static GUI_GemItemButton GemItem(GameObject grid, string name, GemItemType type, int index)
	{
		GameObject b = Btn(grid, name, "", int.MinValue, typeof(GUI_GemItemButton));
		LabelText? text = type == GemItemType.InAppProduct ? null : LabelText.Free;
		Lbl(b, "Lbl_GemItem", text, typeof(GUI_Label));
		Lbl(b, "Lbl_Price", text, typeof(GUI_Label));
		Lbl(b, "Sprt_GemIcon/Lbl_GemsNo", null);
		C<UISprite>(Obj(b, "Sprt_ActionIcon"));
		Lbl(b, "Sprt_ActionIcon/Lbl_Price", text, typeof(GUI_Label));
		GUI_GemItemButton item = C<GUI_GemItemButton>(b);
		item.type = type;
		item.itemIndex = index;
		return item;
	}

	static void FillWechatGemsAward(GUI_Control gc, GameObject c, GameObject panel)
	{
		C<GUI_WechatGemsContainer>(c).myGemsLabel = C<GUI_Label>(Lbl(panel, "Lbl_Gems", LabelText.GotGems));
		Btn(panel, "Btn_Ok", "Back");
	}

	static void FillWdjGemsAward(GUI_Control gc, GameObject c, GameObject panel)
	{
		C<GUI_WdjGemsContainer>(c).myGemsLabel = C<GUI_Label>(Lbl(panel, "Lbl_Gems", LabelText.GotGems));
		Btn(panel, "Btn_Ok", "Back");
	}

	static void FillKamcordGemsAward(GUI_Control gc, GameObject c, GameObject panel)
	{
		Btn(panel, "Btn_Ok", "Back");
	}
}
