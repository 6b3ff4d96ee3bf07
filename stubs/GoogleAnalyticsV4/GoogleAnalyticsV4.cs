// Stand-in for the Google Analytics V4 plugin: a plain stand-in that takes the logged events and
// sends nothing.
using UnityEngine;

public class GoogleAnalyticsV4 : MonoBehaviour
{
    static GoogleAnalyticsV4 single;

    /// <summary>Made on first use on a kept GameObject; an engine reset drops it.</summary>
    public static GoogleAnalyticsV4 instance
    {
        get
        {
            if (single == null)
            {
                GameObject go = new GameObject("GoogleAnalyticsV4");
                DontDestroyOnLoad(go);
                single = go.AddComponent<GoogleAnalyticsV4>();
            }
            return single;
        }
    }

    public void LogEvent(string eventCategory, string eventAction, string eventLabel, long value)
    {
    }
}
