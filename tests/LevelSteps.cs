// Shared by the level tests: a level loaded as the level select's Join and Loading load it, and the
// player's fingers on its controls.
using System;
using GameDataEditor;
using UnityEngine;
using UnityEngine.EventSystems;
using Xunit;

public static class Drive
{
    public const string Controls = "Canvas/GameRun/Buttons/";

    public static InGame Game { get { return InGame.single; } }
    public static CarInput Car { get { return InGame.single.car; } }
    public static Vector3 At { get { return Car.transform.position; } }

    /// <summary>Level n on a first start.</summary>
    public static InGame Level(int n, bool editor = false, string car = "car1")
    {
        Play.Fresh(editor);
        return Load(n, car);
    }

    /// <summary>
    /// Level n with the car chosen, as Join records it and Loading loads it (a frame first, so that Main has
    /// started and is kept across the load).
    /// </summary>
    public static InGame Load(int n, string car = "car1")
    {
        Main main = Main.Sington();
        Engine.Frame();
        main.GetGameDate().TryGetCustom("level" + n, out main.level);
        main.nowLevel = n;
        main.sceneName = main.level.scene;
        main.nowCar = car;
        Play.Scene(main.sceneName);
        return Game;
    }

    public static void Press(string button) { Assert.True(Host.Touch(Controls + button, Pointer.Press), "could not press " + button); }

    public static void Release(string button) { Assert.True(Host.Touch(Controls + button, Pointer.Release), "could not release " + button); }

    /// <summary>Frames until the condition holds; fails after the seconds given.</summary>
    public static void Until(Func<bool> done, float seconds = 30)
    {
        for (int i = 0; i < seconds / Engine.FrameTime && !done(); i++) Engine.Frame();
        Assert.True(done(), "not reached in " + seconds + "s");
    }
}
