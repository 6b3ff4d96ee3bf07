// The host's part: a player's fingers and eyes. Each typed command feeds the device (touch, keys, tilt)
// or reads what is shown; the loop runs one frame after each input so its result is on screen.
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public static class Host
{
    public static Action<string> Print = Console.WriteLine;

    /// <summary>Runs one command line; false when it asks to quit or the game has quit.</summary>
    public static bool Execute(string line)
    {
        string[] words = line.Trim().Split(new[] { ' ' }, 2, StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 0) return true;
        string arg = words.Length > 1 ? words[1].Trim() : string.Empty;
        switch (words[0])
        {
            case "quit": return false;
            case "show": Show(); break;
            case "click": Touch(arg, Pointer.Click); break;
            case "press": Touch(arg, Pointer.Press); break;
            case "release": Touch(arg, Pointer.Release); break;
            case "key": Engine.KeyDown(arg); Engine.Frame(); break;
            case "keyup": Engine.KeyUp(arg); Engine.Frame(); break;
            case "axis":
                string[] a = arg.Split(' ');
                Engine.SetAxis(a[0], Number(a[1]));
                Engine.Frame();
                break;
            case "tilt": Engine.SetAcceleration(new Vector3(Number(arg), 0, 0)); Engine.Frame(); break;
            case "swipe": Swipe(arg); break;
            case "slide": Slide(arg); break;
            case "where": Where(arg); break;
            case "wait": Engine.Run(Number(arg)); break;
            default: Print("unknown command: " + words[0]); break;
        }
        return !Engine.HasQuit;
    }

    static float Number(string s) { return float.Parse(s, CultureInfo.InvariantCulture); }

    /// <summary>What the eye sees: an object shown and not scaled away.</summary>
    public static bool Visible(GameObject go)
    {
        Vector3 s = go.transform.lossyScale;
        return go.activeInHierarchy && s.x != 0 && s.y != 0;
    }

    static bool Shown(Behaviour b) { return b.isActiveAndEnabled && Visible(b.gameObject); }

    public static void Show()
    {
        Print("scene: " + Application.loadedLevelName);
        foreach (Text t in UnityEngine.Object.FindObjectsOfType<Text>().Where(Shown))
            Print(PathOf(t.gameObject) + ": " + t.text.Replace("\n", " "));
        foreach (GameObject go in Engine.LiveObjects())
        {
            Behaviour[] handlers = go.GetComponents<Behaviour>().Where(b => b is IEventSystemHandler && Shown(b)).ToArray();
            if (handlers.Length == 0) continue;
            string state = go.GetComponent<Toggle>() is Toggle t ? (t.isOn ? " on" : " off")
                : go.GetComponent<Slider>() is Slider s ? " " + s.value.ToString("0.##", CultureInfo.InvariantCulture)
                : go.GetComponent<EventTrigger>() != null ? " (hold)" : string.Empty;
            Print("[" + PathOf(go) + "]" + state);
        }
    }

    /// <summary>
    /// The object at a path of names from a root, as GameObject.Find takes it; "#2" after a name picks
    /// the second shown object of that name there. A single name is looked for anywhere, a shown one first.
    /// </summary>
    public static GameObject Find(string path)
    {
        if (!path.Contains("/") && !path.Contains("#"))
            return Engine.LiveObjects().FirstOrDefault(g => g.name == path && Visible(g)) ?? GameObject.Find(path);
        Transform[] level = Roots();
        Transform found = null;
        foreach (string part in path.Split('/'))
        {
            string[] p = part.Split('#');
            int n = p.Length > 1 ? int.Parse(p[1]) : 1;
            Transform[] named = level.Where(t => t.name == p[0] && t.gameObject.activeInHierarchy).ToArray();
            if (named.Length < n) return null;
            found = named[n - 1];
            level = found.Cast<Transform>().ToArray();
        }
        return found.gameObject;
    }

    static Transform[] Roots() { return Engine.LiveObjects().Where(g => g.transform.parent == null).Select(g => g.transform).ToArray(); }

    /// <summary>The path Find takes back to this object.</summary>
    public static string PathOf(GameObject go)
    {
        Transform t = go.transform;
        Transform[] siblings = t.parent != null ? t.parent.Cast<Transform>().ToArray()
            : Roots();
        Transform[] named = siblings.Where(s => s.name == t.name && s.gameObject.activeInHierarchy).ToArray();
        string name = named.Length > 1 ? t.name + "#" + (Array.IndexOf(named, t) + 1) : t.name;
        return t.parent == null ? name : PathOf(t.parent.gameObject) + "/" + name;
    }

    /// <summary>A finger on the object at path, then one frame.</summary>
    public static bool Touch(string path, Func<GameObject, bool> finger)
    {
        GameObject go = Find(path);
        bool done = go != null && Visible(go) && finger(go);
        if (!done) Print(go == null ? "nothing at " + path : "nothing to touch at " + path);
        Engine.Frame();
        return done;
    }

    public static bool Click(string path) { return Touch(path, Pointer.Click); }

    /// <summary>What the eye sees of the object at path: its world position, rotation (euler angles) and scale.</summary>
    static void Where(string path)
    {
        GameObject go = Find(path);
        if (go == null) { Print("nothing at " + path); return; }
        Transform t = go.transform;
        Print(PathOf(go) + ": position " + t.position + " rotation " + t.eulerAngles + " scale " + t.lossyScale);
    }

    /// <summary>"PATH VALUE": a finger drags the slider at path to the value, so its onValueChanged runs.</summary>
    static void Slide(string arg)
    {
        int space = arg.LastIndexOf(' ');
        float value = Number(arg.Substring(space + 1));
        Touch(arg.Substring(0, Mathf.Max(space, 0)), go =>
        {
            Slider slider = go.GetComponent<Slider>();
            if (slider != null) slider.value = value;
            return slider != null;
        });
    }

    /// <summary>A quick stroke of one finger across the screen, over three frames.</summary>
    public static void Swipe(string direction)
    {
        Vector2 d = direction == "up" ? Vector2.up : direction == "down" ? Vector2.down : direction == "left" ? Vector2.left : Vector2.right;
        Vector2 start = new Vector2(400, 300);
        Engine.Touch(0, start, TouchPhase.Began);
        Engine.Frame();
        Engine.Touch(0, start + d * 100, TouchPhase.Moved);
        Engine.Frame();
        Engine.Touch(0, start + d * 200, TouchPhase.Ended);
        Engine.Frame();
    }
}
