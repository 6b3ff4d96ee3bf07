// Stand-in for the Google Analytics V4 plugin: a plain stand-in that records the logged events
// in a list; it sends nothing.
using System.Collections.Generic;
using UnityEngine;

public class GoogleAnalyticsV4 : MonoBehaviour
{
    public class LoggedEvent
    {
        public string category;
        public string action;
        public string label;
        public long value;
    }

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

    public readonly List<LoggedEvent> events = new List<LoggedEvent>();

    public void LogEvent(string eventCategory, string eventAction, string eventLabel, long value)
    {
        events.Add(new LoggedEvent { category = eventCategory, action = eventAction, label = eventLabel, value = value });
    }
}
