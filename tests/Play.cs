// Shared by the tests: the game started as the host starts it, on a PlayerPrefs file of its own, with the
// log kept. The engine is one process-wide loop, so the tests run one at a time.
using System.Collections.Generic;
using GameDataEditor;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public static class Play
{
    public static string Prefs;
    public static readonly List<string> Log = new List<string>();

    /// <summary>A first start: no saved data, English, as the player's first run.</summary>
    public static void Fresh(bool editor = false)
    {
        Prefs = NewPrefs();
        LanguageCtrl.nowLanguage = "En";
        Start(editor);
    }

    /// <summary>A PlayerPrefs file no run has used.</summary>
    public static string NewPrefs()
    {
        return Path.Combine(Path.GetTempPath(), "prefs-" + System.Guid.NewGuid().ToString("N") + ".json");
    }

    /// <summary>The game started again on the same saved data.</summary>
    public static void Start(bool editor = false)
    {
        Log.Clear();
        Engine.Log = Log.Add;
        Host.Print = Log.Add;
        Game.Start(Prefs, editor);
    }

    /// <summary>Loads a scene directly, as the game's own scene change would.</summary>
    public static void Scene(string name)
    {
        Engine.LoadScene(name);
        Engine.Frame();
    }

    public static T Find<T>(string path) where T : Component
    {
        GameObject go = Host.Find(path);
        Assert.True(go != null, "nothing at " + path);
        return go.GetComponent<T>();
    }

    public static string Text(string path) { return Find<UnityEngine.UI.Text>(path).text; }

    public static void Click(string path) { Assert.True(Host.Click(path), "could not click " + path); }

    public static bool Shown(string path)
    {
        GameObject go = Host.Find(path);
        return go != null && Host.Visible(go);
    }

    /// <summary>A game-data record as the game reads it (its setters save).</summary>
    public static T Record<T>(string key) where T : class, new()
    {
        T data;
        Main.Sington().GetGameDate().TryGetCustom(key, out data);
        return data;
    }
}
