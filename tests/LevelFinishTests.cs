/*
 * Drives levels to their end and checks the results screen, the saved records, coins and unlocks,
 * and the next-level and back-to-garage routes. It also checks the camera presets and the
 * helicopter during a run. A level ends when gameState is Over: either by driving with the
 * throttle or running out of time, or in the tutorial by calling Finish directly. The results
 * buttons are checked only after waits of 6.5 or 7.5 seconds, which is why those Engine.Run calls
 * come first.
 */
using GameDataEditor;
using UnityEngine;
using Xunit;

// The finish, Time's up and the results; the camera in the level, its zone, the helicopter.
public class LevelFinishTests
{
    [Fact]
    public void TheFinishShowsTheResultsWithTheMedalAddsTheCoinsKeepsTheBestAndUnlocksTheNextLevel()
    {
        InGame game = Drive.Level(1);
        // The stored best is set far above any run's score, so the saved score staying at 100000
        // shows the best is kept.
        Main.Sington().level.score = 100000;
        Drive.Press("OnThrottle");
        Drive.Until(() => game.gameState == InGame.GameState.Over);
        Assert.Equal("Finish", Play.Text("Canvas/BigInfoBar/Text"));
        Engine.Run(6.5f);
        Assert.True(Play.Shown("Canvas/GameOver/GameOverButton/NextLevel"));
        Assert.Equal(game.score.ToString(), Play.Text("Canvas/GameOver/Score"));
        Assert.Equal("x3", Play.Text("Canvas/GameOver/Stars/Self"));
        Assert.True(Play.Shown("Canvas/GameOver/Time/Yes") && Play.Shown("Canvas/GameOver/Stars/Yes") && Play.Shown("Canvas/GameOver/Points/Yes"));
        // All three Yes marks are shown and the saved medal is 3.
        Assert.Equal(3, Play.Record<GDELevelDataData>("level1").nowMedal);
        Assert.Equal(100000, Play.Record<GDELevelDataData>("level1").score);
        // Coins start at zero on a fresh start, so after one run they equal that run's score.
        Assert.Equal(game.score, Main.Sington().coins);
        Assert.Equal(2, ZallalinSDK.Instance().interstitialRequests);   // at the level's start and at the results
        Assert.True(Play.Record<GDELevelDataData>("level2").isUnlock);

        // Level 2 is open: Next level loads it through Loading.
        Play.Click("Canvas/GameOver/GameOverButton/NextLevel");
        Engine.Run(2.5f);
        // Next level passes through Loading, and 2.5 seconds lets both loads finish.
        Assert.Equal("scene2", Application.loadedLevelName);
        Assert.Equal(2, Main.Sington().nowLevel);

        // The tutorial (the first Play starts it with car5): Next level takes car1 and goes to the level select.
        Main.Sington().nowCar = "car5";
        Play.Scene("Tutorial");
        Play.Click("Canvas/TutorialPanel/Tip0/ClosePanel");
        // Finish is called directly so the tutorial does not have to be driven to its end.
        Drive.Game.Finish();
        Engine.Run(6.5f);
        Play.Click("Canvas/GameOver/GameOverButton/NextLevel");
        Engine.Run(2.5f);
        Assert.Equal("car1", Main.Sington().nowCar);
        Assert.Equal("LevelSelect", Application.loadedLevelName);
    }

    [Fact]
    public void TimeRunsOutInATimedLevelAndBackToGarageLeavesTheResults()
    {
        InGame game = Drive.Level(2);
        // Level 2's clock starts at 60 seconds, so 61 seconds without throttle is enough for time
        // to run out.
        Drive.Until(() => game.gameState == InGame.GameState.Over, 61);
        Assert.Equal("Time's up", Play.Text("Canvas/BigInfoBar/Text"));
        Engine.Run(7.5f);
        // The idle run still earns medal 1, and that does not unlock level 3.
        Assert.Equal(1, Play.Record<GDELevelDataData>("level2").nowMedal);
        Assert.False(Play.Record<GDELevelDataData>("level3").isUnlock);
        Play.Click("Canvas/GameOver/GameOverButton2/BackGarage");
        Engine.Run(2.5f);
        Assert.Equal("Grage", Application.loadedLevelName);
    }

    [Fact]
    public void TheHelicopterFliesAheadOfTheCarAndTheCameraTakesThePresetOfEachMomentAndZone()
    {
        InGame game = Drive.Level(1);
        SmoothFollow view = game.followCamera;
        Transform helicopter = GameObject.Find("Helicopter").transform;
        Drive.Press("Boost");
        Engine.Run(0.5f);
        // The camera presets are named objects in pointList, and nowIndex picks the active one.
        Assert.Equal("CarBoost", view.pointList[view.nowIndex].name);
        Drive.Release("Boost");
        Drive.Press("OnThrottle");
        Engine.Run(3.5f);
        Assert.Equal("Car0", view.pointList[view.nowIndex].name);
        // Under Car0 the camera stays between 3 and 12 units behind the car.
        Assert.InRange(Drive.At.z - view.transform.position.z, 3, 12);
        Assert.True(helicopter.position.z > Drive.At.z && helicopter.position.y > 30);
        // The shadow sits exactly 30 below the helicopter.
        Assert.Equal(helicopter.position + new Vector3(0, -30, 0), GameObject.Find("HelicopterShadow").transform.position);
        Drive.Until(() => !Drive.Car.IsGround());
        // One more frame lets the camera switch to InAir once the car leaves the ground.
        Engine.Frame();
        Assert.Equal("InAir", view.pointList[view.nowIndex].name);
        Drive.Until(() => Drive.At.z > 312);
        // Past z 312 the zone's preset Car1 takes over from Car0.
        Assert.Equal("Car1", view.pointList[view.nowIndex].name);
    }
}
