// Stand-in for the AppsFlyer plugin (install and event analytics): only the members this project calls;
// each event is logged as it arrives.
using System.Collections.Generic;

public static class AppsFlyer
{
    /// Stand-in only: every event sent, in order (the launch as "app_launch").
    public static readonly List<KeyValuePair<string, Dictionary<string, string>>> Events = new List<KeyValuePair<string, Dictionary<string, string>>>();

    public static string AppId;

    /// The dev key and the GCM project number change nothing here.
    public static void init(string devKey)
    {
    }

    public static void setAppID(string appId)
    {
        AppId = appId;
    }

    public static void setGCMProjectNumber(string projectNumber)
    {
    }

    public static void trackAppLaunch()
    {
        trackRichEvent("app_launch", new Dictionary<string, string>());
    }

    public static void trackRichEvent(string eventName, Dictionary<string, string> eventValues)
    {
        Events.Add(new KeyValuePair<string, Dictionary<string, string>>(eventName, eventValues));
        SdkLog.Write("AppsFlyer", "event " + eventName, eventValues);
    }
}
