// Job 6: storage, through the host's storage screen and InputController's storage touches.
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class StorageTests
{
    // The caught bugs, column by column (row 0 first), as a saved storage holds them.
    internal static void Stored(params int[][] columns)
    {
        // Each type is appended to column c; its row is the column's current length and its last
        // argument is its index in caughtSpecies, so both lists stay in step. For example,
        // Stored({1},{1},{2}) puts three bugs at row 0 of columns 0, 1 and 2.
        for (int c = 0; c < columns.Length; c++)
            foreach (int type in columns[c])
            {
                BugSpecies s = new BugSpecies(type, UberManager.caughtColumns[c].Count, c, UberManager.caughtSpecies.Count, false);
                UberManager.caughtColumns[c].Add(s);
                UberManager.caughtSpecies.Add(s);
            }
    }

    static GameHost OpenStorage(string data, params int[][] columns)
    {
        GameHost host = GameHost.Start(data);
        Stored(columns);
        UberManager.stats[(int)Stat.everSeenScriptedTutorial] = 1;
        UberManager.stats[(int)Stat.everSeenStorageTutorial] = 1;
        host.Click("Storage");
        Assert.Contains("screen: Storage", host.Show());
        return host;
    }

    [Fact]
    public void LinkingAPairCollectsBothForCoinsAndTheLoneBugShowsNoCombo()
    {
        string data = Directory.CreateTempSubdirectory().FullName;
        GameHost host = GameHost.Start(data);
        Stored(new[] { 1 }, new[] { 1 }, new[] { 2 });
        host.Click("Storage");
        // Before the tutorial stats are marked seen, Storage leaves the screen on MainMenu and
        // shows checkBackLtr on the storage label.
        Assert.Contains("screen: MainMenu", host.Show());
        Assert.True(GameHost.Gui.storageLblAtMainMenu.GetComponent<GUI_StorageLabel>().checkBackLtr.activeSelf);

        UberManager.stats[(int)Stat.everSeenScriptedTutorial] = 1;
        UberManager.stats[(int)Stat.everSeenStorageTutorial] = 1;
        host.Click("Storage");
        Assert.Contains("screen: Storage", host.Show());
        GUI_Control gc = GameHost.Gui;
        Assert.Equal(3, gc.guiBugs.Count);
        Vector2 a = Scene.ScreenPos(gc.columns[0].bugs[0]), b = Scene.ScreenPos(gc.columns[1].bugs[0]);
        // A swipe from one bug onto its neighbour links them; on release the linked bugs are
        // collected (a tap on a lone plain bug only selects and drops it).
        host.Drag(a.x, a.y, b.x, b.y);
        // Linking the two type-1 bugs pays +20 coins; after two seconds only the type-2 bug is
        // left, with no match, so NoCombo is shown.
        Assert.Contains("CoinGain/Lbl_Coins: +20", host.Show());
        host.Wait(2);
        string shown = host.Show();
        Assert.Contains("Lbl_NoCombo: No more moves!", shown);
        Assert.DoesNotContain("CoinGain", shown);
        Assert.Equal(2, gc.guiBugs.Single().GetComponent<Bug>().mySpeciesDef.specieType);

        host.Key("Escape");
        shown = host.Show();
        Assert.Contains("screen: MainMenu", shown);
        Assert.Contains("Btn_Storage/Lbl_Storage: 1\n", shown.Replace("\r", ""));
        Assert.DoesNotContain(EngineLoop.Log, l => l.StartsWith("Exception"));
        // A restart on the same data loads the single remaining bug of type 2.
        GameHost.Start(data);
        Assert.Equal(2, UberManager.caughtSpecies.Single().specieType);
        Directory.Delete(data, true);
    }

    // Three full rows: a column at a time, then the clear pays every slot within seconds.
    [Fact]
    public void ClearingTheStoragePaysItsCoinsGemsAndItems()
    {
        string data = Directory.CreateTempSubdirectory().FullName;
        // Five columns of three equal bugs; each drag from row 0 to row 2 links one whole column.
        GameHost host = OpenStorage(data, new[] { 1, 1, 1 }, new[] { 2, 2, 2 }, new[] { 3, 3, 3 }, new[] { 4, 4, 4 }, new[] { 5, 5, 5 });
        GUI_Control gc = GameHost.Gui;
        foreach (Column column in gc.columns.ToArray())
        {
            Vector2 a = Scene.ScreenPos(column.bugs[0]), b = Scene.ScreenPos(column.bugs[2]);
            host.Drag(a.x, a.y, b.x, b.y);
            host.Wait(2);
        }
        host.Wait(3);
        string shown = host.Show();
        Assert.Contains("Lbl_Clear/Lbl_Coins: 1 200", shown);
        Assert.Contains("Lbl_Clear/Lbl_Gems: 1", shown);
        // The clear pays 1 200 coins and 1 gem on top of the starting 500 and 10, giving 1 700 and
        // 11, plus the item entry (0, 3).
        Assert.Equal(1700f, UberManager.stats[(int)Stat.coins]);
        Assert.Equal(11f, UberManager.stats[(int)Stat.gems]);
        Assert.Equal(new Vector2(0, 3), UberManager.ownedItems.Single());
        Assert.Equal(0, Statics.GUI_Controllable);
        Directory.Delete(data, true);
    }

    [Fact]
    public void NeighboursItemCountsAndABombsReach()
    {
        string data = Directory.CreateTempSubdirectory().FullName;
        // 6 is the joker, 7 a bomb (radius 1).
        GameHost host = OpenStorage(data, new[] { 1, 2 }, new[] { 3, 3, 4 }, new[] { 5, 7 }, new[] { 1 }, new[] { 2, 6 });
        GUI_Control gc = GameHost.Gui;
        Func<int, int, bool> pairs = (col, row) => gc.CheckNeighbours(gc.columns[col].bugs[row], col, row);
        // (1, 0), a 3 under another 3, and (4, 0), a 2 under the joker, have a partner; (0, 0),
        // (3, 0) and (1, 2) have none next to them.
        Assert.True(pairs(1, 0));
        Assert.True(pairs(4, 0));
        Assert.False(pairs(0, 0));
        Assert.False(pairs(3, 0));
        Assert.False(pairs(1, 2));
        // Slots fill level by level from the shortest column (heights 2, 3, 2, 1, 2), left to right.
        Assert.Equal(15, gc.CountBugsToItem(new Vector2(4, 4)));
        Assert.Equal(5, gc.CountBugsToItem(new Vector2(2, 4)));
        Assert.Equal(0, gc.CountBugsToItem(new Vector2(0, 4)));

        GameObject bomb = gc.columns[2].bugs[1];
        var reach = gc.GetNeighbours(bomb.GetComponent<Bug>().myPlaceInGrid, 1);
        // Radius 1 around the bomb at (2, 1) reaches every bug in columns 1 to 3, six in all;
        // radius 2 reaches all ten bugs in the grid.
        Assert.Equal(gc.columns.Skip(1).Take(3).SelectMany(c => c.bugs).OrderBy(g => g.name), reach.OrderBy(g => g.name));
        Assert.Equal(10, gc.GetNeighbours(bomb.GetComponent<Bug>().myPlaceInGrid, 2).Count);

        Vector2 p = Scene.ScreenPos(bomb);
        // Touching the bomb clears those six, leaving 1 and 2 in column 0 and 2 and 6 in column 4;
        // the 2s in columns 0 and 4 are not next to each other, yet with the joker beside the 2 in
        // column 4 the NoCombo label does not appear.
        host.Touch(p.x, p.y);
        host.Wait(2);
        Assert.Equal(new[] { 1, 2, 2, 6 }, gc.guiBugs.Select(g => g.GetComponent<Bug>().mySpeciesDef.specieType).OrderBy(t => t));
        Assert.DoesNotContain("NoCombo", host.Show());
        host.Click("BugCoin(Clone)2, 4");
        Assert.Contains("11 more bugs to unlock the item.", host.Show());
        Assert.DoesNotContain(EngineLoop.Log, l => l.StartsWith("Exception"));
        Directory.Delete(data, true);
    }
}
