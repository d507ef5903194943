// Job 1: the start, through the host's own scene building and frame loop.
using System;
using System.IO;
using Xunit;

public class StartTests
{
    [Fact]
    public void FirstStartShowsTheMainMenuFromDefaultsAndASecondStartShowsWhatWasSaved()
    {
        // A unique path under the temp folder, deleted at the end of the test.
        string data = Path.Combine(Path.GetTempPath(), "start-" + Guid.NewGuid().ToString("N"));
        GameHost host = GameHost.Start(data);
        string shown = host.Show();
        Assert.Contains("screen: MainMenu", shown);
        Assert.Contains("[Container_MainMenu]", shown);
        // The defaults show 500 coins and 10 gems; carriage returns are stripped so the "\n" line
        // ends match on any platform.
        Assert.Contains("[Header_Coins]\n  Lbl_Coins: 500\n", shown.Replace("\r", ""));
        Assert.Contains("Btn_GemStore/Lbl_Gems: 10\n", shown.Replace("\r", ""));
        Assert.False(GameHost.Gui.dimmer.gameObject.activeSelf);
        Assert.DoesNotContain("[Dimmer]", shown);

        UberManager.stats[(int)Stat.coins] = 12345;
        UberManager.stats[(int)Stat.gems] = 67;
        // One species in the first column is saved, so the second start shows a storage count of
        // 1.
        UberManager.caughtColumn_1.Add(new BugSpecies(3, 0, 0, 0, false));
        UberManager.SaveStats();

        shown = GameHost.Start(data).Show();
        // 12345 is shown with a space as the thousands separator.
        Assert.Contains("Lbl_Coins: 12 345\n", shown.Replace("\r", ""));
        Assert.Contains("Lbl_Gems: 67\n", shown.Replace("\r", ""));
        Assert.Contains("Btn_Storage/Lbl_Storage: 1\n", shown.Replace("\r", ""));
        Directory.Delete(data, true);
    }
}
