// Jobs 7 and 8: customising the monster in play, and the item store, through the host.
using System;
using System.IO;
using UnityEngine;
using Xunit;

public class CustomTests
{
	static float Coins => UberManager.stats[(int)Stat.coins];
	static float Gems => UberManager.stats[(int)Stat.gems];

	// A player past the tutorials with 1000 coins who wears the bought skin 1 (colours show only
	// on a custom skin), then a new start into play with monster 1.
	static GameHost InPlay(string data, Action setup = null, bool seed = false)
	{
		GameHost host = GameHost.Start(data, null, setup);
		if (seed)
		{
			foreach (Stat s in new[] { Stat.everSeenTutorial, Stat.everSeenScriptedTutorial, Stat.everSeenStorageTutorial }) UberManager.stats[(int)s] = 1;
			UberManager.stats[(int)Stat.coins] = 1000;
			CustomizationSkins.customSkins[1].isBought = true;
			UberManager.customSavedSkins_Ints[0] = 1;
			UberManager.SaveStats();
			host = GameHost.Start(data, null, setup);
		}
		host.Click("Monsters");
		host.Click("Btn_Monster1");
		host.Wait(3f);
		return host;
	}

	static Color MonsterColor_1 => GameObject.Find("__UberManager").GetComponent<UberManager>().monsterCustomMtl.GetColor("_Color1");

	static void Tap(GameHost host, string button)
	{
		host.Click(button);
		host.Wait(0.5f);
	}

	[Fact]
	public void BuyingAColourChargesItsPriceAndKeepsItAfterClosingAndARestartWhileAnUnboughtOneIsUndone()
	{
		string data = Directory.CreateTempSubdirectory().FullName;
		GameHost host = InPlay(data, seed: true);
		host.Click("ToggleCustomizationMenu");
		host.Click("SwitchToColor_1_Customization");
		host.Drag(760, 60, 600, 60); // a swipe to the left over the carousel (bottom centre) focuses colour 1
		host.Wait(0.5f);
		Assert.Equal(Color.red, MonsterColor_1);
		Assert.Contains("Sprt_IngameMessage/Lbl_Message: Buy this color for 100 coins?", host.Show());
		host.Click("Btn_Yes");
		Assert.Equal(900, Coins);
		Assert.Contains("Lbl_Coins: 900", host.Show());
		Assert.DoesNotContain("Color_02/Price", host.Show());

		Tap(host, "Color_02"); // a tap on the focused colour steps to the next, unowned one
		Assert.Equal(Color.green, MonsterColor_1);
		Tap(host, "ToggleCustomizationMenu");
		Assert.Equal(Color.red, MonsterColor_1);
		Assert.Equal(900, Coins);
		Assert.False(CustomizationColors.customColors[2].isBought);

		InPlay(data);
		Assert.Equal(900, Coins);
		Assert.True(CustomizationColors.customColors[1].isBought);
		Assert.Equal(1, UberManager.customSavedColors_1_Ints[0]);
		Assert.Equal(Color.red, MonsterColor_1);
		Directory.Delete(data, true);
	}

	// With fv an accessory without an fv coin price costs gems, reported to the analytics; a
	// previewed prefab accessory (the hat) is taken off again on closing.
	[Fact]
	public void WithFvAnAccessoryIsBoughtWithGemsAndWornAndAPreviewedHatComesOffOnClosing()
	{
		string data = Directory.CreateTempSubdirectory().FullName;
		GameHost host = InPlay(data, () => UberManager.fv = true, seed: true);
		MonsterController mc = GameObject.Find("__MonsterController").GetComponent<MonsterController>();
		host.Click("ToggleAcsrMenu");
		host.Click("Btn_AcsrFeet");
		Tap(host, "Acsr_01");
		Assert.Contains("Lbl_Message: Buy this accessory for 3 gems?", host.Show());
		host.Click("Btn_Yes");
		Assert.Equal(7, Gems);
		Assert.Equal(1000, Coins);
		Assert.Contains("TalkingData: OnPurchase Accessory_Boots 1 3", EngineLoop.Log);
		Assert.True(mc.feetAcsrCarrier.activeSelf);

		host.Click("Btn_AcsrHead");
		Tap(host, "Acsr_01");
		Assert.True(mc.hatCarrier.activeSelf);
		Tap(host, "ToggleAcsrMenu");
		Assert.False(mc.hatCarrier.activeSelf);
		Assert.True(mc.feetAcsrCarrier.activeSelf);
		Assert.Equal("0,9,2,3,4,5,6,7", UberManager.customSavedAcsrs_Strings[0]);
		Directory.Delete(data, true);
	}

	[Fact]
	public void AnItemBoughtWithEnoughCoinsRaisesTheOwnedCountForGoodAndWithTooFewNothingChanges()
	{
		string data = Directory.CreateTempSubdirectory().FullName;
		GameHost host = GameHost.Start(data);
		host.Click("ItemStoreMenu");
		Assert.Contains("Item_Xray/Sprt_ItemAmtBkgnd/Lbl_ItemAmt: 1", host.Show());
		host.Click("Item_Xray");
		Assert.Contains("Lbl_Message: Buy this Xray for 300 coins?", host.Show());
		host.Click("Btn_Yes");
		Assert.Equal(200, Coins);
		Assert.Contains("Item_Xray/Sprt_ItemAmtBkgnd/Lbl_ItemAmt: 4", host.Show());
		host.Click("Back");

		host = GameHost.Start(data);
		Assert.Equal(200, Coins);
		host.Click("ItemStoreMenu");
		Assert.Contains("Item_Xray/Sprt_ItemAmtBkgnd/Lbl_ItemAmt: 4", host.Show());
		host.Click("Item_Xray");
		Assert.Contains("Lbl_Message: Not enough coins!", host.Show());
		Assert.Equal(200, Coins);
		Assert.Equal(new Vector2(0, 4), UberManager.ownedItems[0]);
		Assert.Contains("Item_Xray/Sprt_ItemAmtBkgnd/Lbl_ItemAmt: 4", host.Show());
		Directory.Delete(data, true);
	}
}
