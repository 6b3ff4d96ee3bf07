// The start: the host's part of the Unity player. It starts the game as the player does, then reads one
// command a line from standard input (see Host) until "quit" or the end of input.
//   dotnet run --project example -- [--prefs FILE] [--editor] [--scene NAME]
//   --prefs FILE   the PlayerPrefs file of this run (default player.prefs.json); a new file starts fresh
//   --editor       run as in the Unity editor (Application.isEditor: keyboard driving)
//   --scene NAME   start in that scene instead of the language choice, as the editor plays the open scene
using System;

public static class Program
{
    public static int Main(string[] args)
    {
        string prefs = "player.prefs.json";
        bool editor = false;
        string scene = "LanguageChoose";
        for (int i = 0; i < args.Length; i++)
        {
            if (args[i] == "--prefs" && i + 1 < args.Length) prefs = args[++i];
            else if (args[i] == "--editor") editor = true;
            else if (args[i] == "--scene" && i + 1 < args.Length) scene = args[++i];
        }
        Game.Start(prefs, editor, scene);
        string line;
        while ((line = Console.ReadLine()) != null && Host.Execute(line)) { }
        return 0;
    }
}
