// Shared by the menu tests: the player's steps through the menus, and what the eye reads back.
using GameDataEditor;
using UnityEngine;
using Xunit;

public static class Menu
{
    public const string Dialog = "FWindow/Dialog(Clone)/Body/";

    /// <summary>A tap that changes the scene, then the change's delay and the load.</summary>
    public static void Go(string path)
    {
        Play.Click(path);
        Engine.Run(2.5f);
    }

    /// <summary>From the first screen to Cover, as the player does.</summary>
    public static void Cover(string language = "En")
    {
        Go("Canvas/" + language);
        Assert.Equal("Cover", Application.loadedLevelName);
    }

    /// <summary>Level select, then Join on a level: the garage for that level.</summary>
    public static void Garage(int level = 1)
    {
        Play.Scene("LevelSelect");
        Go("Canvas/Page/level" + level + "/UnlockPart/Join");
        Assert.Equal("Grage", Application.loadedLevelName);
    }

    /// <summary>The dialog's text, or null when no dialog is open.</summary>
    public static string Said()
    {
        return Play.Shown(Dialog + "Info") ? Play.Text(Dialog + "Info") : null;
    }
}
