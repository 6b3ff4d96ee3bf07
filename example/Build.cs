// The host's part: what the Unity editor does when a scene or prefab is made. These helpers only create
// objects, add the game's components, set their fields and wire buttons; they hold no game logic.
using System;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public static class Build
{
    /// <summary>A UI object (with a RectTransform) under parent.</summary>
    public static GameObject Node(string name, Transform parent)
    {
        GameObject go = new GameObject(name, typeof(RectTransform));
        if (parent != null) go.transform.SetParent(parent, false);
        return go;
    }

    /// <summary>A scene object at a local position under parent.</summary>
    public static GameObject Obj(string name, Transform parent, Vector3 localPosition)
    {
        GameObject go = new GameObject(name);
        if (parent != null) go.transform.SetParent(parent, false);
        go.transform.localPosition = localPosition;
        return go;
    }

    /// <summary>A panel UITween shows and hides by its name; a hidden one starts scaled to zero.</summary>
    public static GameObject Panel(Transform parent, string name, bool shown)
    {
        GameObject panel = Node(name, parent);
        panel.AddComponent<UITween>();
        if (!shown) panel.transform.localScale = Vector3.zero;
        return panel;
    }

    public static T Add<T>(GameObject go, Action<T> set = null) where T : Component
    {
        T c = go.AddComponent<T>();
        if (set != null) set(c);
        return c;
    }

    public static Text Label(Transform parent, string name, string text = "")
    {
        Text t = Node(name, parent).AddComponent<Text>();
        t.text = text;
        return t;
    }

    /// <summary>A text the language changer fills from its TextInfo key.</summary>
    public static Text Say(Transform parent, string name, string key)
    {
        Text t = Label(parent, name);
        t.gameObject.AddComponent<TextLanguageChanger>().key = key;
        return t;
    }

    public static Image Picture(Transform parent, string name)
    {
        return Node(name, parent).AddComponent<Image>();
    }

    /// <summary>The buttons' click sound: placeholder audio.</summary>
    static readonly AudioClip ClickClip = new AudioClip { name = "click" };

    public static Button Button(Transform parent, string name, UnityAction click)
    {
        return Button<Button>(parent, name, click);
    }

    /// <summary>
    /// A button named after the method it calls, wired as the editor wires onClick, with its click sound.
    /// </summary>
    public static T Button<T>(Transform parent, string name, UnityAction click) where T : Button
    {
        GameObject go = Node(name, parent);
        go.AddComponent<Image>();
        T b = go.AddComponent<T>();
        if (click != null) b.onClick.AddPersistentListener(click);
        go.AddComponent<ButtonSound>().click = ClickClip;
        return b;
    }

    /// <summary>A button held down: the pointer's down and up call the two methods.</summary>
    public static GameObject Hold(Transform parent, string name, UnityAction down, UnityAction up)
    {
        GameObject go = Node(name, parent);
        go.AddComponent<Image>();
        EventTrigger trigger = go.AddComponent<EventTrigger>();
        trigger.triggers.Add(Entry(EventTriggerType.PointerDown, down));
        trigger.triggers.Add(Entry(EventTriggerType.PointerUp, up));
        return go;
    }

    static EventTrigger.Entry Entry(EventTriggerType id, UnityAction call)
    {
        EventTrigger.Entry e = new EventTrigger.Entry { eventID = id };
        e.callback.AddPersistentListener(data => call());
        return e;
    }

    public static Toggle Toggle(Transform parent, string name, bool isOn, UnityAction click)
    {
        GameObject go = Node(name, parent);
        go.AddComponent<Image>();
        Toggle t = go.AddComponent<Toggle>();
        t.isOn = isOn;
        if (click != null) t.onValueChanged.AddPersistentListener(on => click());
        return t;
    }

    public static Slider Slider(Transform parent, string name, float min, float max, float value)
    {
        Slider s = Node(name, parent).AddComponent<Slider>();
        s.minValue = min;
        s.maxValue = max;
        s.value = value;
        return s;
    }

    /// <summary>A box collider on its own object, on a layer.</summary>
    public static BoxCollider Box(GameObject go, Vector3 size, bool trigger = false, string layer = null)
    {
        BoxCollider b = go.AddComponent<BoxCollider>();
        b.size = size;
        b.isTrigger = trigger;
        if (layer != null) go.layer = LayerMask.NameToLayer(layer);
        return b;
    }

    /// <summary>A particle effect as its own object.</summary>
    public static ParticleSystem Particles(Transform parent, string name)
    {
        return Obj(name, parent, Vector3.zero).AddComponent<ParticleSystem>();
    }

    /// <summary>A blank sprite: placeholder art.</summary>
    public static Sprite Art(string path)
    {
        return Resources.Load<Sprite>(path);
    }
}
