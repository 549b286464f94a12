// Stand-in for Google Analytics for Unity's tracker (GoogleAnalyticsV4): prints each hit.
using UnityEngine;

public class GoogleAnalyticsV4 : MonoBehaviour
{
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
        Debug.Log("Analytics " + hit);
    }
}
