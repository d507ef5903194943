// Job 20 and the saved state: UberManager loads the stats and the labels, GUI_Label shows them,
// the stats come back after a restart, and the storage column rules.
using System.IO;
using UnityEngine;
using Xunit;

public class StateTests
{
	// A launch on the given save folder: the engine is reset and "__UberManager" runs Awake/Start.
	static void Launch(string dataPath)
	{
		EngineLoop.Reset(dataPath);
		new GameObject("__UberManager").AddComponent<UberManager>();
		EngineLoop.Frame();
	}

	static string NewSaveFolder() => Directory.CreateTempSubdirectory().FullName;

	[Fact]
	public void LabelsShowTheLinesOfTheLanguage()
	{
		UberManager.language = "English";
		EngineLoop.Reset(NewSaveFolder());
		new GameObject("__UberManager").AddComponent<UberManager>();
		GameObject go = new GameObject("Lbl_Quit");
		UILabel text = go.AddComponent<UILabel>();
		GUI_Label label = go.AddComponent<GUI_Label>();
		label.doSetText_ = true;
		label.label = LabelText.QuitGame;
		EngineLoop.Frame();

		Assert.Equal("Do you really want to quit?", text.text);
		Assert.Equal("skin", GUI_LabelReader.labels[50]);
		Assert.Equal("accessory", GUI_LabelReader.labels[(int)LabelText.Accessory]);

		label.label = LabelText.BuyForCoins;
		label.SetText();
		label.StartCoroutine(label.Replace("*", GUI_LabelReader.labels[(int)LabelText.Skin], false));
		label.StartCoroutine(label.Replace("#", "250", false));
		EngineLoop.Frame();
		EngineLoop.Frame();
		Assert.Equal("Buy this skin for 250 coins?", text.text);
		Assert.True(text.enabled);
	}

	[Fact]
	public void StatsSurviveARestartAndAFirstRunStartsFromTheDefaults()
	{
		string saves = NewSaveFolder();
		Launch(saves);
		Assert.False(UberManager.initialization);
		Assert.Equal(500f, UberManager.stats[(int)Stat.coins]);
		Assert.Equal((int)Stat.NumberOfElements, UberManager.stats.Count);
		Assert.Equal("Undefined", GUI_Control.quality);
		Assert.Equal(1000, UberManager.monsterPrices[2]);

		UberManager.stats[(int)Stat.coins] = 1234;
		UberManager.stats[(int)Stat.monster_3_unlocked] = 1;
		UberManager.AddToOwnedItems(new Vector2(4, 2));
		BugSpecies bug = new BugSpecies(3, 0, 0, 0, false);
		UberManager.caughtSpecies.Add(bug);
		UberManager.AddToSmallestColumn(bug);
		CustomizationAccessories.SetSavedAcsrsAt(2, (int)AcsrType.Head, 12);
		CustomizationSkins.customSkins[1].isBought = true;
		UberManager.SaveStats();

		Launch(saves);
		Assert.Equal(1234f, UberManager.stats[(int)Stat.coins]);
		Assert.Equal(2f, UberManager.stats[(int)Stat.numberOfStartups]);
		Assert.Equal(0, UberManager.monsterPrices[3]);
		Assert.Contains(new Vector2(4, 2), UberManager.ownedItems);
		Assert.Equal(3, Assert.Single(UberManager.caughtColumn_1).specieType);
		Assert.Same(UberManager.caughtColumn_1[0], Assert.Single(UberManager.caughtSpecies));
		Assert.Equal(12, CustomizationAccessories.ReadSavedAcsrsAt(2, (int)AcsrType.Head));
		Assert.True(CustomizationSkins.customSkins[1].isBought);

		Launch(NewSaveFolder());
		Assert.Equal(500f, UberManager.stats[(int)Stat.coins]);
		Assert.Equal(1f, UberManager.stats[(int)Stat.numberOfStartups]);
		Assert.Empty(UberManager.caughtSpecies);
		Assert.Equal(2000, UberManager.monsterPrices[3]);
		Assert.False(CustomizationSkins.customSkins[1].isBought);
		Assert.Equal((int)AcsrType.Head, CustomizationAccessories.ReadSavedAcsrsAt(2, (int)AcsrType.Head));
		Assert.Equal(Statics.storageLimit, UberManager.storageItems.Count);
	}

	[Fact]
	public void StorageFillsTheShortestColumnAndDropsCollectedBugs()
	{
		Launch(NewSaveFolder());
		for (int i = 0; i < 7; i++)
		{
			BugSpecies bug = new BugSpecies(i % 5 + 1, 0, 0, 0, false);
			UberManager.caughtSpecies.Add(bug);
			UberManager.AddToSmallestColumn(bug);
		}
		Assert.Equal(new[] { 2, 2, 1, 1, 1 }, UberManager.caughtColumns.ConvertAll(c => c.Count));
		Assert.Equal(2, UberManager.FindLargestColumnSize());
		BugSpecies sixth = UberManager.caughtSpecies[5];
		Assert.Same(sixth, UberManager.caughtColumn_1[1]);
		Assert.Equal((1, 0), (sixth.row, sixth.column));

		UberManager.caughtSpecies[0].collected = true;
		UberManager.caughtSpecies[5].collected = true;
		UberManager.RemoveCollected();
		Assert.Empty(UberManager.caughtColumn_1);
		Assert.Equal(5, UberManager.caughtSpecies.Count);
		Assert.Equal(2, UberManager.FindLargestColumnSize());
		Assert.Equal(4, UberManager.caughtSpecies[4].caughtIndex);
		Assert.Equal(2, UberManager.caughtSpecies[4].specieType);
	}
}
