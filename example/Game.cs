// The host's part: the project settings, the scenes and prefabs registered under the names the scripts
// load, and the start of the first scene, as the Unity player starts this game.
using UnityEngine;

public static class Game
{
    public static void Start(string prefsPath, bool editor, string scene = "LanguageChoose")
    {
        Engine.Reset();
        Engine.Layers[8] = "Road";
        Engine.Layers[9] = "Wall";
        Engine.Layers[10] = "CarCollider";
        Engine.PrefsPath = prefsPath;
        Engine.IsEditor = editor;
        Menus.Register();
        Prefabs.Register();
        Levels.Register();
        Demo.Register();
        Engine.LoadScene(scene);
        Engine.Frame();
    }
}
