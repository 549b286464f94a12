// Stand-in for Google Analytics for Unity's tracker (GoogleAnalyticsV4): prints each hit and keeps it in a list.
using System.Collections.Generic;
using UnityEngine;

public class GoogleAnalyticsV4 : MonoBehaviour
{
    /// <summary>Every hit sent, e.g. "event: ClickButton/Android/Shop/1" or "screen: Screen_Home".</summary>
    public static readonly List<string> hits = new List<string>();

    public void LogEvent(string eventCategory, string eventAction, string eventLabel, long value)
    {
        Send("event: " + eventCategory + "/" + eventAction + "/" + eventLabel + "/" + value);
    }

    public void LogScreen(string title)
    {
        Send("screen: " + title);
    }

    static void Send(string hit)
    {
        hits.Add(hit);
        Debug.Log("Analytics " + hit);
    }
}
