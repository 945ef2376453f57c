// Stand-in for the Tapjoy SDK (event analytics, for the project's TapjoyAnalyticController): records and logs the events.
using System.Collections.Generic;

public static class Tapjoy
{
    /// Stand-in only: every event sent, in order, as "category/name" with its value.
    public static readonly List<KeyValuePair<string, long>> Events = new List<KeyValuePair<string, long>>();

    public static void TrackEvent(string category, string name, long value)
    {
        Events.Add(new KeyValuePair<string, long>(category + "/" + name, value));
        SdkLog.Write("Tapjoy", "event " + category + "/" + name + " " + value);
    }
}
