/*
 * Loads levels through Drive and checks that a level's mode, clock, star goal, car stats and start
 * spot come from its records and the chosen car. It also checks that the on-screen buttons, tilt
 * and the pause panel drive the car and stop the clock, and that control type and sensitivity
 * outlast a reset and a restart. Each test presses named buttons under Canvas/GameRun/Buttons and
 * moves time on with Engine.Run or Engine.Frame before it asserts.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// A level set up from its data and the car's; driving by buttons, keys and tilt; pause.
public class LevelDriveTests
{
    [Fact]
    public void ALevelIsSetUpFromItsDataAndTheChosenCar()
    {
        InGame game = Drive.Level(2, car: "car2");
        Assert.Equal(InGame.GameMode.TimeStuntMode, game.gameMode);
        // A range, not equality, because the float clock may already sit a fraction below 60.
        Assert.InRange(game.time, 59.9f, 60);
        Assert.Equal(3, game.needStar);
        Assert.Equal("car2(Clone)", Drive.Car.name);
        Assert.Equal(37, Drive.Car.GetVehicleController().MaxHorizontalVelocity);
        Assert.Equal(8.5f, Drive.Car.maxNos, 3);
        Assert.Equal(new Vector3(0, 0.4f, 5), Drive.At);
        Assert.NotNull(GameObject.Find("Level2(Clone)"));
        Assert.Same(Drive.Car.transform, game.followCamera.target);
        Assert.True(Play.Shown("Canvas/GameRun/StuntBar"));
        Assert.Null(Host.Find("Canvas/GameRun/BreakBar"));
    }

    [Fact]
    public void ThrottleSteeringHandbrakeAndBoostDriveTheCarADriftScoresAndBoostDrainsNitro()
    {
        InGame game = Drive.Level(1);
        Drive.Press("OnThrottle");
        Engine.Run(1.5f);
        Assert.StartsWith("00:01", Play.Text("Canvas/GameRun/Time"));
        // The speed label reads SPD:<n>km/h, so the prefix and suffix are stripped to parse the
        // number.
        Assert.True(int.Parse(Play.Text("Canvas/GameRun/Speed").Replace("SPD:", "").Replace("km/h", "")) > 20);
        Drive.Press("OnUp");
        Engine.Run(0.3f);
        Assert.InRange(Drive.Car.transform.eulerAngles.y, 2, 90);
        Drive.Press("Break");
        Engine.Run(1);
        // Each star is worth 50, so taking away 50 per star leaves only the drift's points, which
        // are expected between 100 and 2000.
        Assert.InRange(game.score - 50 * game.stars, 100, 2000);
        Drive.Release("Break");
        Drive.Release("OnUp");
        float nitro = Drive.Car.nowNos;
        Drive.Press("Boost");
        Engine.Run(1);
        // One second of boost drains about one unit of nitro, compared to one decimal place.
        Assert.Equal(nitro - 1, Drive.Car.nowNos, 1);
        Drive.Release("Boost");
        Assert.False(Drive.Car.GetVehicleController().boost);
    }

    [Fact]
    public void PauseStopsTheClockAndTheControlTypeAndSensitivityAreKept()
    {
        InGame game = Drive.Level(1);
        Drive.Press("OnThrottle");
        Engine.Run(1);
        Play.Click("Canvas/GameRun/PauseGame");
        Engine.Run(0.5f);
        float z = Drive.At.z;
        string time = Play.Text("Canvas/GameRun/Time");
        Engine.Run(1);
        // While paused, neither the car's z nor the clock text changes over a whole second.
        Assert.Equal(z, Drive.At.z);
        Assert.Equal(time, Play.Text("Canvas/GameRun/Time"));
        Assert.True(Play.Shown("Canvas/Pause") && !Play.Shown("Canvas/GameRun"));
        Play.Click("Canvas/Pause/PauseSetCtrl/Right");
        Host.Execute("slide Canvas/Pause/Sensitivity 4");
        Play.Click("Canvas/Pause/ContinueGame");
        Engine.Run(0.5f);
        Assert.True(Drive.At.z > z);
        Assert.True(Play.Shown("Canvas/GameRun/Tilt/OnThrottle"));
        Assert.Null(Host.Find("Canvas/GameRun/Buttons"));
        Host.Execute("tilt 0.3");
        // A tilt of 0.3 with sensitivity 4 gives steering 0.6, compared to three decimals.
        Assert.Equal(0.6f, Drive.Car.GetVehicleController().steering, 3);

        Play.Click("Canvas/GameRun/PauseGame");
        Play.Click("Canvas/Pause/ResetGame");
        Engine.Run(2.5f);
        // Reset puts the car back at z 5, the start spot from the set-up test.
        Assert.Equal(5, Drive.At.z, 1);
        Assert.Equal(4, Play.Find<Slider>("Canvas/Pause/Sensitivity").value);
        Play.Start();
        // Clicking Right in PauseSetCtrl chose control type 1, and it is still set after the
        // restart.
        Assert.Equal(1, Main.Sington().ctrlType);
        Drive.Load(1);
        Assert.Equal(4, Play.Find<Slider>("Canvas/Pause/Sensitivity").value);
        Engine.Frame();
        // The slider's 4 reaches the car as its changeSpeed one frame after the load.
        Assert.Equal(4, Drive.Car.changeSpeed);
    }
}
