// Stand-in for the audio toolkit (AudioController): a plain sound-device stand-in that keeps
// which named sounds and music are playing; it plays nothing.
using System.Collections.Generic;
using UnityEngine;

public class AudioController : MonoBehaviour
{
    // The state lives on a kept GameObject, so an engine reset (which destroys every object)
    // drops it.
    static AudioController device;

    readonly HashSet<string> playing = new HashSet<string>();
    string music;

    static AudioController Device()
    {
        if (device == null)
        {
            GameObject go = new GameObject("AudioController");
            DontDestroyOnLoad(go);
            device = go.AddComponent<AudioController>();
        }
        return device;
    }

    /// <summary>Starts a named sound (a one-shot stays listed until stopped).</summary>
    public static void Play(string name)
    {
        if (string.IsNullOrEmpty(name)) return;
        Device().playing.Add(name);
    }

    /// <summary>Starts a named music; it replaces the music playing.</summary>
    public static void PlayMusic(string name)
    {
        if (string.IsNullOrEmpty(name)) return;
        AudioController d = Device();
        if (d.music != null) d.playing.Remove(d.music);
        d.music = name;
        d.playing.Add(name);
    }

    public static void Stop(string name)
    {
        Stop(name, 0);
    }

    public static void Stop(string name, float fadeOut)
    {
        if (device == null || name == null) return;
        device.playing.Remove(name);
        if (device.music == name) device.music = null;
    }

    public static void StopMusic()
    {
        if (device == null || device.music == null) return;
        device.playing.Remove(device.music);
        device.music = null;
    }

    public static void StopAll(float fadeOut)
    {
        if (device == null) return;
        device.playing.Clear();
        device.music = null;
    }

    public static bool IsPlaying(string name)
    {
        return device != null && name != null && device.playing.Contains(name);
    }
}
