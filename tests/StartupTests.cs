/*
 * Each test starts the game with Play.Fresh on a new prefs file and reads values through
 * Main.Sington(). The coin test restarts with Play.Start on the same file, so a value must be
 * saved to prefs to survive.
 */
using System.Collections.Generic;
using GameDataEditor;
using UnityEngine;
using Xunit;

// Start-up loads the data, the saved coins and control type; medal totals count from the levels.
public class StartupTests
{
    [Fact]
    public void CoinChangesAreSavedAtOnceAndSurviveARestart()
    {
        Play.Fresh();
        Assert.Equal(0, Main.Sington().coins);
        Main.Sington().ChangeCoin(250);
        Main.Sington().ChangeCoin(-50);
        Play.Start();
        // 250 - 50 = 200, read back after the restart.
        Assert.Equal(200, Main.Sington().coins);
    }

    /// <summary>
    /// Fails the test with the key's name when the record is missing, instead of returning null.
    /// </summary>
    static GDELevelDataData Level(string key)
    {
        GDELevelDataData level;
        Assert.True(Main.Sington().GetGameDate().TryGetCustom(key, out level), "no record " + key);
        return level;
    }

    [Fact]
    public void MainLoadsTheGameDataReadableThroughTheGamesRecords()
    {
        Play.Fresh();
        List<string> keys;
        GDEDataManager.GetAllDataKeysBySchema("LevelData", out keys);
        // Both the keys and their order must match.
        Assert.Equal(new[] { "level1", "level2", "level3", "level4" }, keys);
        GDELevelDataData level2 = Level("level2");
        Assert.Equal("Level2", level2.name);
        Assert.Equal("scene2", level2.scene);
        Assert.Equal(1, level2.medalCount);
        Assert.Equal(60f, level2.needTime);
        Assert.False(level2.isUnlock);
        Assert.True(Level("level1").isUnlock);
        GDECarDataData car;
        Assert.True(Main.Sington().GetGameDate().TryGetCustom("car1", out car));
        Assert.Equal("Falcon", car.name);
    }

    [Fact]
    public void LoadMedalCountsEachMedalAndTheMedalsBelowIt()
    {
        Play.Fresh();
        Level("level1").nowMedal = 3;
        Level("level2").nowMedal = 2;
        Level("level3").nowMedal = 1;
        Level("level4").nowMedal = 4;   // not a medal: counts nothing
        Main.Sington().LoadMedal();
        // A nowMedal of 1 counts toward medal1st, 2st and 3st, 2 toward 2st and 3st, and 3 toward
        // 3st only. Levels 3, 2 and 1 therefore give totals 1, 2 and 3.
        Assert.Equal(new[] { 1, 2, 3 }, new[] { Main.Sington().medal1st, Main.Sington().medal2st, Main.Sington().medal3st });
    }
}
