// The host's part: the level scenes, the tutorial and the level prefabs.
using UnityEngine;

public static class Levels
{
    public static void Register()
    {
    }
}
