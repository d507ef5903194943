// Job 20: UberManager loads the labels of the player's language, GUI_Label shows them.
using System.IO;
using UnityEngine;
using Xunit;

public class StateTests
{
	[Fact]
	public void LabelsShowTheLinesOfTheLanguage()
	{
		// The language is set before the reset and before UberManager is added, because the labels
		// are loaded for that language.
		UberManager.language = "English";
		EngineLoop.Reset(Directory.CreateTempSubdirectory().FullName);
		new GameObject("__UberManager").AddComponent<UberManager>();
		GameObject go = new GameObject("Lbl_Quit");
		UILabel text = go.AddComponent<UILabel>();
		GUI_Label label = go.AddComponent<GUI_Label>();
		label.doSetText_ = true;
		label.label = LabelText.QuitGame;
		// One frame lets GUI_Label write the QuitGame line into the UILabel.
		EngineLoop.Frame();

		Assert.Equal("Do you really want to quit?", text.text);
		Assert.Equal("skin", GUI_LabelReader.labels[50]);
		Assert.Equal("accessory", GUI_LabelReader.labels[(int)LabelText.Accessory]);

		label.label = LabelText.BuyForCoins;
		label.SetText();
		// The two Replace coroutines put "skin" for "*" and "250" for "#" into the BuyForCoins
		// line; two frames let both finish before the text is compared.
		label.StartCoroutine(label.Replace("*", GUI_LabelReader.labels[(int)LabelText.Skin], false));
		label.StartCoroutine(label.Replace("#", "250", false));
		EngineLoop.Frame();
		EngineLoop.Frame();
		Assert.Equal("Buy this skin for 250 coins?", text.text);
		Assert.True(text.enabled);
	}
}
