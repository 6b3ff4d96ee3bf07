// The start: the host's part of the Unity player. It starts the game as the player does, then reads one
// command a line from standard input (see Host) until "quit" or the end of input.
//   dotnet run --project example -- [--prefs FILE] [--editor]
//   --prefs FILE   the PlayerPrefs file of this run (default player.prefs.json); a new file starts fresh
//   --editor       run as in the Unity editor (Application.isEditor: keyboard driving)
using System;

public static class Program
{
    public static int Main(string[] args)
    {
        string prefs = "player.prefs.json";
        bool editor = false;
        for (int i = 0; i < args.Length; i++)
        {
            if (args[i] == "--prefs" && i + 1 < args.Length) prefs = args[++i];
            else if (args[i] == "--editor") editor = true;
        }
        Game.Start(prefs, editor);
        string line;
        while ((line = Console.ReadLine()) != null && Host.Execute(line)) { }
        return 0;
    }
}
