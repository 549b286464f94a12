/*
 * Sends GoogleAnalyticsV4 events through a persistent singleton. Awake compares the device's
 * unique identifier with listIgnoreDevices, and on a match every log method returns without
 * sending anything.
 */
using UnityEngine;


public class GoogleAnalyticsControl : PersistentSingleton<GoogleAnalyticsControl>
{
    public string[] listIgnoreDevices;
    public GoogleAnalyticsV4 analytics;
    private bool m_IsIgnoreAnalytics;

    protected override void Awake()
    {
        base.Awake();
        //loop list devices
        for (int i = 0; i < listIgnoreDevices.Length; i++)
        {
            //check current devices is in list
            if (SystemInfo.deviceUniqueIdentifier == listIgnoreDevices[i])
            {
                m_IsIgnoreAnalytics = true;
                break;
            }
        }
    }
    public void LogAnalyticString(AnalyticsType type, string label, long value = 1)
    {
        if (m_IsIgnoreAnalytics)
        {
            return;
        }
        // The enum name becomes the event category and the platform name the action, so events are
        // split by platform.
        analytics.LogEvent(type.ToString(), Application.platform.ToString(), label, value);

    }
    public void LogAnalyticWithAction(AnalyticsType type, string action, string label, long value)
    {
        if (m_IsIgnoreAnalytics)
        {
            return;
        }
        analytics.LogEvent(type.ToString(), action, label, value);

    }
    public void LogAnalyticValue(AnalyticsType type, long value)
    {
        if (m_IsIgnoreAnalytics)
        {
            return;
        }
        // The value is sent both as the label text and as the number, so 5 gives label "5" with
        // value 5.
        analytics.LogEvent(type.ToString(), Application.platform.ToString(), value.ToString(), value);

    }
    public void LogAnalyticScreen(AnalyticsScreen type)
    {
        if (m_IsIgnoreAnalytics)
        {
            return;
        }
        analytics.LogScreen(type.ToString());

    }
}
