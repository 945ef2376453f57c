// Stand-in for the OneSignal SDK (push notification tags, for the project's OneSignalNotificationController): keeps and logs the tags.
using System.Collections.Generic;

public static class OneSignal
{
    /// Stand-in only: the tags sent so far.
    public static readonly Dictionary<string, string> Tags = new Dictionary<string, string>();

    public static void SendTags(Dictionary<string, string> tags)
    {
        SdkLog.Write("OneSignal", "tags", tags);
        foreach (KeyValuePair<string, string> tag in tags)
        {
            Tags[tag.Key] = tag.Value;
        }
    }
}
