// Jobs 2-4: menus and the back key, sound and quality settings, choosing and unlocking a monster.
using System.IO;
using UnityEngine;
using Xunit;

public class MenuTests
{
    /// <summary>
    /// Maps the GUI's current container index to its Containers enum name, so the asserts compare
    /// screen names; an index with no enum member prints as a plain number.
    /// </summary>
    static string Screen() { return ((Containers)GameHost.Gui.currentContainerIndex).ToString(); }
    /// <summary>
    /// Finds a label by its path under the UI camera; a wrong path makes GameObject.Find return
    /// null and the GetComponent call then throws instead of failing the assert.
    /// </summary>
    static string Text(string path) { return GameObject.Find("UI Root/Camera/" + path).GetComponent<UILabel>().text; }
    /// <summary>
    /// Splitting with a null separator array splits on any whitespace, and the parts are rejoined
    /// with single spaces, so line breaks or doubled spaces in the label don't change the compared
    /// text.
    /// </summary>
    static string NoCoins() { return string.Join(" ", GameHost.Gui.noCoinsLbl.GetComponent<UILabel>().text.Split((char[])null, System.StringSplitOptions.RemoveEmptyEntries)); }

    // Job 2: Settings and back, the quit question and No, and a pause that holds time until Back.
    [Fact]
    public void BackKeyWalksBackAsksToQuitAndPauseFreezesTimeUntilBack()
    {
        // Each test starts in a new temporary directory, so nothing saved by another test is
        // loaded.
        GameHost host = GameHost.Start(Directory.CreateTempSubdirectory().FullName);
        host.Click("Settings");
        Assert.Equal("Settings", Screen());
        host.Key("Escape");
        Assert.Equal("MainMenu", Screen());
        // Escape on the main menu does not leave the game; it opens the rSUR screen with the quit
        // question.
        host.Key("Escape");
        Assert.Equal("rSUR", Screen());
        Assert.Equal("Do you really want to quit?", Text("Container_rSUR/Panel_rSUR/Lbl_Rusr"));
        host.Click("Btn_No");
        Assert.Equal("MainMenu", Screen());
        // After the Settings round trip and the declined quit, the sequence must hold the single
        // entry 1.
        Assert.Equal(new[] { 1 }, GameHost.Gui.menuIndexSequence.ToArray());

        host.Click("Monsters");
        host.Click("Btn_Monster1");
        Assert.Equal("InGame", Screen());
        host.Click("Pause");
        // The two-second wait would let a running clock show; the pause screen must still hold the
        // time scale at 0.
        host.Wait(2f);
        Assert.Equal("Pause", Screen());
        Assert.Equal(0f, Time.timeScale);
        host.Click("Back");
        Assert.Equal("InGame", Screen());
        Assert.Equal(1f, Time.timeScale);
        // Application.Quit is written to EngineLoop.Log, so its absence shows that No and the
        // pause path never quit.
        Assert.DoesNotContain("Application.Quit", EngineLoop.Log);
    }

    // Job 2: the stores from the main menu, the screens' second names, the held back key, and Yes on the quit question.
    [Fact]
    public void SecondNamesReachTheSameScreensAndYesQuits()
    {
        GameHost host = GameHost.Start(Directory.CreateTempSubdirectory().FullName);
        // Each entry is "button screen": the first word is clicked and the second is the expected
        // screen, so "CoinStoreCont CoinStore" checks that the in-round button name also works
        // from the main menu.
        foreach (string s in new[] { "GemstoreMenu GemStore", "CoinstoreMenu CoinStore", "ItemStoreMenu ItemStore", "CoinStoreCont CoinStore" })
        {
            host.Click(s.Split(' ')[0]);
            Assert.Equal(s.Split(' ')[1], Screen());
            host.Click("Back");
            Assert.Equal("MainMenu", Screen());
        }
        host.Click("Monsters");
        host.Click("Btn_Monster1");
        foreach (string store in new[] { "GemStoreCont", "ItemStoreCont", "CoinStoreCont" })
        {
            host.Click(store);
            // Inside a round the screen name is the button name without "Cont" (GemStoreCont gives
            // GemStore), and Escape returns to InGame rather than the main menu.
            Assert.Equal(store.Replace("Cont", ""), Screen());
            host.Key("Escape");
            Assert.Equal("InGame", Screen());
        }
        // PauseGame and GoBack are second names for Pause and Back, with the same effect on the
        // time scale.
        host.Click("PauseGame");
        Assert.Equal(0f, Time.timeScale);
        host.Click("GoBack");
        Assert.Equal("InGame", Screen());
        Assert.Equal(1f, Time.timeScale);
        host.Click("Pause");
        host.Click("MainMenuCont");
        Assert.Equal("MainMenu", Screen());
        Assert.Equal(1f, Time.timeScale);
        // Leaving through MainMenuCont must restore the time scale to 1 and remove the __Gameplay
        // object.
        Assert.Null(GameObject.Find("__Gameplay"));

        // The counter is lowered for the frame in which Escape goes down and restored afterwards;
        // the test expects nothing to change: the screen stays MainMenu and
        // switchingToContainerIndex stays at -1.
        Statics.GUI_Controllable--;
        EngineLoop.KeyDown(KeyCode.Escape);
        EngineLoop.Run(1f);
        Statics.GUI_Controllable++;
        Assert.Equal("MainMenu", Screen());
        Assert.Equal(-1, GameHost.Gui.switchingToContainerIndex);
        host.Key("Escape");
        // Only Yes on the quit question writes Application.Quit to the log.
        host.Click("Btn_Yes");
        Assert.Contains("Application.Quit", EngineLoop.Log);
    }

    // Job 3: music off stays off after a restart; the first round's check sets the quality, whose
    // switch then flips its label; Nm3 sets the normal map's strength.
    [Fact]
    public void MusicOffSurvivesARestartAndQualitySwitchesItsLabel()
    {
        // The data directory is kept so that the second GameHost.Start reads the settings saved by
        // the first.
        string data = Directory.CreateTempSubdirectory().FullName;
        GameHost host = GameHost.Start(data);
        AudioSource music = GameObject.Find("MusicManager").GetComponent<AudioSource>();
        Assert.True(music.isPlaying);
        host.Click("Settings");
        host.Click("Btn_Music");
        host.Click("Btn_Sfx");
        Assert.False(music.isPlaying);
        Assert.True(SoundManager.muteSFX);
        // On this first start the quality switch is still hidden; starting monster 1's round sets
        // the quality to High.
        Assert.False(GameHost.Gui.qualitySwitch.gameObject.activeSelf);
        host.Click("Back");
        host.Click("Monsters");
        host.Click("Btn_Monster1");
        Assert.Equal("High", GUI_Control.quality);

        // A restart on the same data must keep music stopped and sound effects muted.
        host = GameHost.Start(data);
        Assert.False(GameObject.Find("MusicManager").GetComponent<AudioSource>().isPlaying);
        Assert.True(SoundManager.muteSFX);
        host.Click("Settings");
        // The music button's alpha is 0.5 while the music is off and goes back to 1 once it is on
        // again.
        Assert.Equal(0.5f, GameObject.Find("Btn_Music").GetComponent<UIWidget>().color.a);
        Assert.Equal("High", Text("Container_Settings/Panel_Settings/Btn_Quality"));
        host.Click("Btn_Quality");
        Assert.Equal("Low", Text("Container_Settings/Panel_Settings/Btn_Quality"));
        // When the label shows Low, the quality stat holds 1.
        Assert.Equal(1f, UberManager.stats[(int)Stat.quality]);
        host.Click("Btn_Quality");
        Assert.Equal("High", Text("Container_Settings/Panel_Settings/Btn_Quality"));
        host.Click("Btn_Nm3");
        // Btn_Nm3 sets _BumpAmt on the monster material to 0.5.
        Assert.Equal(0.5f, GameObject.Find("__UberManager").GetComponent<UberManager>().monsterMtl.GetFloat("_BumpAmt"));
        host.Click("Btn_Music");
        host.Click("Btn_Sfx");
        Assert.True(GameObject.Find("MusicManager").GetComponent<AudioSource>().isPlaying);
        Assert.False(SoundManager.muteSFX);
        Assert.Equal(1f, GameObject.Find("Btn_Music").GetComponent<UIWidget>().color.a);
    }

    // Job 4: too few coins shows the shortfall; enough coins buy monster 2 for good.
    [Fact]
    public void MonsterTwoShowsTheShortfallThenIsBoughtForGood()
    {
        string data = Directory.CreateTempSubdirectory().FullName;
        GameHost host = GameHost.Start(data);
        host.Click("Monsters");
        const string b2 = "Container_Monsters/Panel_Monsters/Btn_Monster2/";
        // Prices use a space as the thousands separator, so 1000 shows as "1 000".
        Assert.Equal("1 000", Text(b2 + "Lbl_Price"));
        Assert.True(GameObject.Find("UI Root/Camera/" + b2 + "Lbl_Price/Sprt_Lock").activeInHierarchy);
        Assert.Equal("monster_02", GameObject.Find("UI Root/Camera/" + b2.TrimEnd('/')).GetComponent<UITexture>().mainTexture.name);
        host.Click("Btn_Monster2");
        Assert.True(GameHost.Gui.noCoinsSprt.activeSelf);
        // The start gives 500 coins against a price of 1 000, so the shortfall is 500; the coins
        // stay at 500 and the screen stays on Monsters.
        Assert.Equal("You need 500 more coins.", NoCoins());
        Assert.Equal(500f, UberManager.stats[(int)Stat.coins]);
        Assert.Equal("Monsters", Screen());
        host.Click("Btn_Ok");

        // 500 + 700 = 1 200 covers the price, so the click asks on rSUR instead, and Yes leaves 1
        // 200 − 1 000 = 200.
        GUI_Control.AwardCoins(700);
        host.Click("Btn_Monster2");
        Assert.Equal("rSUR", Screen());
        Assert.Contains("1 000", Text("Container_rSUR/Panel_rSUR/Lbl_Rusr"));
        host.Click("Btn_Yes");
        Assert.Equal("InGame", Screen());
        Assert.Equal(2, UberManager.loadedMonster);
        Assert.Equal(200f, UberManager.stats[(int)Stat.coins]);

        // After a restart the bought monster has no price label and shows Sprt_Unlocked; choosing
        // it again costs nothing, so the coins stay at 200.
        host = GameHost.Start(data);
        host.Click("Monsters");
        Assert.Null(GameObject.Find("UI Root/Camera/" + b2 + "Lbl_Price"));
        Assert.True(GameObject.Find("UI Root/Camera/" + b2 + "Sprt_Unlocked").activeInHierarchy);
        host.Click("Btn_Monster2");
        Assert.Equal("InGame", Screen());
        Assert.Equal(2, UberManager.loadedMonster);
        Assert.Equal(200f, UberManager.stats[(int)Stat.coins]);
    }

    // Job 4 with fv: coins and gems both priced; each shortfall says which, Yes charges both.
    [Fact]
    public void FvMonsterPriceNeedsCoinsAndGems()
    {
        // The delegate sets UberManager.fv to true, and the asserts below then expect a gem price
        // beside each coin price.
        GameHost host = GameHost.Start(Directory.CreateTempSubdirectory().FullName, null, () => UberManager.fv = true);
        host.Click("Monsters");
        Assert.Equal("5", Text("Container_Monsters/Panel_Monsters/Btn_Monster2/Lbl_GemPrice").Trim());
        host.Click("Btn_Monster3");
        // Worked numbers with the starting 500 coins and 10 gems: monster 3 lacks 500 coins; after
        // the award of 1 000 there are 1 500 coins, monster 4 lacks 5 gems, and monster 6 lacks
        // both.
        Assert.Equal("You need 500 more coins.", NoCoins());
        host.Click("Btn_Ok");
        GUI_Control.AwardCoins(1000);
        host.Click("Btn_Monster4");
        Assert.Equal("You need 5 more gems.", NoCoins());
        host.Click("Btn_Ok");
        host.Click("Btn_Monster6");
        Assert.Equal("You need 1 000 more coins and 15 more gems.", NoCoins());
        host.Click("Btn_Ok");
        host.Click("Btn_Monster3");
        // Buying monster 3 takes 1 000 coins and all 10 gems, leaving 500 and 0, and sets its
        // unlocked stat to 1.
        host.Click("Btn_Yes");
        Assert.Equal(3, UberManager.loadedMonster);
        Assert.Equal(500f, UberManager.stats[(int)Stat.coins]);
        Assert.Equal(0f, UberManager.stats[(int)Stat.gems]);
        Assert.Equal(1f, UberManager.stats[(int)Stat.monster_3_unlocked]);
    }
}
