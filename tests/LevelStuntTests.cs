/*
 * Drives the first two levels and the tutorial to check scoring from stars, road things and air
 * stunts. It checks the crash when a stunt is landed too soon, and the two-wheel ride on the tilt
 * ramp with its balance bar. It also checks the return to the save point after leaving the road or
 * falling into the water. The editor test drives with key and axis commands instead of the
 * on-screen buttons. Every wait uses Drive.Until on a position or on ground contact, so thresholds
 * such as z 116, 162 and 240 follow the course's layout.
 */
using UnityEngine;
using Xunit;

// Air stunts and bad landings; the two-wheel ride; road things, resets and tips.
public class LevelStuntTests
{
    [Fact]
    public void TheCourseRoadThingsScoreAndASwipeInTheAirIsAStunt()
    {
        InGame game = Drive.Level(1);
        // Two stars lie on this course, and both are collected before z 116.
        Assert.Equal(2, Object.FindObjectsOfType<Star>().Length);
        // A bumper as a second collider meets each thing in the same step as the body; each still breaks once.
        BoxCollider bumper = Drive.Car.transform.FindChild("Body").gameObject.AddComponent<BoxCollider>();
        bumper.center = new Vector3(0, 0.3f, 1.5f);
        bumper.size = new Vector3(1.8f, 0.4f, 1);
        // A touch the system cancels: the same finger's later swipe still counts.
        Engine.Touch(0, Vector2.zero, TouchPhase.Began);
        Engine.Frame();
        Engine.Touch(0, Vector2.zero, TouchPhase.Canceled);
        Drive.Press("OnThrottle");
        Drive.Until(() => Drive.At.z > 116);
        Assert.Equal(2, game.stars);
        Assert.Equal(6, game.destoryPoint);
        Assert.Equal(3, game.stuntPoint);
        // Worked score: 2 stars at 50 each, then 10, 20, 10, 50, 15 and 300 more, which makes 505
        // in all.
        Assert.Equal(2 * 50 + 10 + 20 + 10 + 50 + 15 + 300, game.score);
        // Nitro adds up the same way: 2.25 plus 0.3, 0.5, 0.3, 1, 0.5 and 2 gives 6.85, compared
        // to two decimals.
        Assert.Equal(2.25f + 0.3f + 0.5f + 0.3f + 1 + 0.5f + 2, Drive.Car.nowNos, 2);
        Assert.Null(GameObject.Find("Box"));
        Assert.InRange(Drive.Car.rigidbody.velocity.magnitude, 19, 23);

        Drive.Until(() => Drive.At.z > 162 && !Drive.Car.IsGround());
        int score = game.score, points = game.stuntPoint;
        Host.Swipe("up");
        Assert.True(Drive.Car.GetStuntCtrl().isStunting);
        Drive.Until(() => Drive.Car.IsGround());
        // A finished swipe-up stunt adds 100 to the score and one stunt point when the car lands.
        Assert.Equal(score + 100, game.score);
        Assert.Equal(points + 1, game.stuntPoint);
        Engine.Run(0.5f);
        // Half a second after the landing, the pitch settles to within one degree of level.
        Assert.InRange(Drive.Car.transform.eulerAngles.x, 0, 1);
    }

    [Fact]
    public void InTheEditorKeysDriveAndAStuntLandedTooSoonCrashesBackToTheSavePoint()
    {
        InGame game = Drive.Level(2, editor: true);
        Host.Execute("key b");
        Assert.True(Drive.Car.GetVehicleController().boost);
        Host.Execute("keyup b");
        Host.Execute("axis Vertical 1");
        // A height below -7 while off the ground marks the jump used in level 2.
        Drive.Until(() => Drive.At.y < -7 && !Drive.Car.IsGround());
        Host.Execute("key 1");
        Assert.True(Drive.Car.GetStuntCtrl().isStunting);
        Drive.Until(() => Drive.Car.IsGround());
        Engine.Frame();
        Assert.False(Drive.Car.GetStuntCtrl().isStunting);
        Assert.Equal("Stunt Failure", Play.Text("Canvas/BigInfoBar/Text"));
        // The crash sends the car back to the save point below z 20 within four seconds, and it
        // scores no stunt point.
        Drive.Until(() => Drive.At.z < 20, 4);
        Assert.Equal(0, game.stuntPoint);
        Assert.Equal(0, Drive.At.x, 1);

        // A spin cut short by the landing still pays.
        Drive.Until(() => Drive.At.y < -7 && !Drive.Car.IsGround(), 20);
        Host.Execute("keyup 1");
        Host.Execute("key 3");
        Drive.Until(() => Drive.Car.IsGround());
        Engine.Frame();
        // Key 1 is released and key 3 starts a spin that the landing cuts short, yet it gives one
        // point.
        Assert.Equal(1, game.stuntPoint);
    }

    [Fact]
    public void TheTiltRampStartsATwoWheelRideScoredUntilItsDistanceOrUntilTheBarTipsOver()
    {
        InGame game = Drive.Level(1);
        Drive.Press("OnThrottle");
        Drive.Until(() => game.GetIsTilting());
        Assert.True(Play.Shown("Canvas/GameRun/BalanceBar"));
        int score = game.score;
        Drive.Until(() => !game.GetIsTilting());
        Engine.Frame();
        int ride = game.score - score;
        // A full ride scores between 900 and 1100, and that is the yardstick for the cut-short
        // ride below.
        Assert.InRange(ride, 900, 1100);
        Assert.False(Play.Shown("Canvas/GameRun/BalanceBar"));
        Engine.Run(0.5f);
        Assert.InRange(Drive.Car.transform.eulerAngles.z, 0, 1);

        Play.Click("Canvas/GameRun/BackSavePoint");
        Drive.Until(() => game.GetIsTilting());
        Drive.Press("OnUp");
        score = game.score;
        Drive.Until(() => !game.GetIsTilting());
        // Steering all through the ride tips the balance bar over and ends the ride early.
        Assert.True(game.ui.balanceBar.isover);
        // The early end pays at least 1, and at least 200 less than the full ride.
        Assert.InRange(game.score - score, 1, ride - 200);

        // The next ride's bar starts level again.
        Drive.Release("OnUp");
        Engine.Run(1);
        Play.Click("Canvas/GameRun/BackSavePoint");
        Drive.Until(() => game.GetIsTilting());
        Engine.Run(0.6f);
        // 0.6 seconds into the new ride the bar is not over, which shows isover was reset.
        Assert.False(game.ui.balanceBar.isover);
    }

    [Fact]
    public void LeavingTheRoadOrFallingIntoTheWaterGoesBackToTheSavePoint()
    {
        InGame game = Drive.Level(1);
        Drive.Press("OnThrottle");
        Drive.Press("OnUp");
        Drive.Until(() => Play.Text("Canvas/BigInfoBar/Text") == "OutSide");
        Drive.Release("OnUp");
        Drive.Release("OnThrottle");
        Engine.Run(1.1f);
        // Leaving the road shows OutSide, and 1.1 seconds later the car is back at z 10.
        Assert.Equal(new Vector3(0, 0.4f, 10), Drive.At);

        Drive.Press("OnThrottle");
        Drive.Until(() => Drive.At.z > 240);
        Drive.Press("OnDown");
        Drive.Until(() => Drive.At.y < -90);
        Assert.True(GameObject.Find("Splash").GetComponent<ParticleSystem>().isPlaying);
        Drive.Until(() => Drive.At.y > -10);
        // After the splash the car comes back at z 230, within one unit.
        Assert.Equal(230, Drive.At.z, 0);
    }

    [Fact]
    public void TheTutorialStopsTheGameForItsTipsAndASwipeInTheAirClosesTheStuntTip()
    {
        Play.Fresh();
        Play.Scene("Tutorial");
        Assert.True(Play.Shown("Canvas/TutorialPanel/Tip0"));
        // The tip pauses the game with a time scale of zero, so the car cannot move until the tip
        // is closed.
        Assert.Equal(0, Time.timeScale);
        Play.Click("Canvas/TutorialPanel/Tip0/ClosePanel");
        Drive.Press("OnThrottle");
        Drive.Until(() => Play.Shown("Canvas/TutorialPanel/Tip1"));
        float z = Drive.At.z;
        Engine.Run(1);
        Assert.Equal(z, Drive.At.z);
        Host.Swipe("up");
        // The swipe brings the time scale back to 1 and removes the tutorial panel.
        Assert.Equal(1, Time.timeScale);
        Assert.Null(Host.Find("Canvas/TutorialPanel"));
        Drive.Until(() => Drive.Car.IsGround());
        Assert.Equal(1, InGame.single.stuntPoint);
    }
}
