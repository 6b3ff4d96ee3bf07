using UnityEngine;

/// <summary>
/// The game's sound front over AudioController. Made on first use and kept across scenes; the
/// music and sound switches are read from PlayerPrefs when it is made and saved by SaveSetting.
/// </summary>
public class LANVOZASound : MonoBehaviour
{
    static LANVOZASound single;

    public bool isMusicOn = true;
    public bool isSoundOn = true;

    public static LANVOZASound Single()
    {
        if (single == null)
        {
            GameObject go = new GameObject("LANVOZASound");
            DontDestroyOnLoad(go);
            single = go.AddComponent<LANVOZASound>();
        }
        return single;
    }

    void Awake()
    {
        // Both switches default to on.
        isMusicOn = PlayerPrefs.GetInt("MusicOn", 1) == 1;
        isSoundOn = PlayerPrefs.GetInt("SoundOn", 1) == 1;
    }

    public void SaveSetting()
    {
        PlayerPrefs.SetInt("MusicOn", isMusicOn ? 1 : 0);
        PlayerPrefs.SetInt("SoundOn", isSoundOn ? 1 : 0);
        PlayerPrefs.Save();
    }

    public void PlayMusic(string name)
    {
        if (isMusicOn)
        {
            AudioController.PlayMusic(name);
        }
    }

    /// <summary>
    /// A sound heard the same everywhere. Volume, pitch, delay and start time are taken for the
    /// device; the stand-in device keeps only the name.
    /// </summary>
    public void Play2DSound(string name, float volume, float pitch, float delay = 0, float startTime = 0)
    {
        if (isSoundOn)
        {
            AudioController.Play(name);
        }
    }

    /// <summary>
    /// A sound at a place, following parent.
    /// </summary>
    public void PlaySound(string name, Vector3 position, Transform parent, float volume = 1, float pitch = 1, float delay = 0, float startTime = 0)
    {
        if (isSoundOn)
        {
            AudioController.Play(name);
        }
    }
}

public class LANVOZA
{
    public static bool IsInEditor()
    {
        return Application.isEditor;
    }
}
