// Stand-in for the OneSignal push SDK for Unity: set-up and tags, kept in memory; no pushes arrive
// (SDK stand-in; not OneSignal's code).
using System.Collections.Generic;
using SdkStandIn;
using UnityEngine;

public class OSNotificationOpenedResult
{
}

public static class OneSignal
{
    public delegate void NotificationOpened(OSNotificationOpenedResult result);

    public delegate void TagsReceived(Dictionary<string, object> tags);

    // Stand-in: the app id given to StartInit once EndInit ran (null before).
    public static string AppId { get; private set; }

    // Stand-in: the tags sent, by key. Tests read and clear it.
    public static readonly Dictionary<string, string> Tags = new Dictionary<string, string>();

    public class UnityBuilder
    {
        internal string appID;
        internal NotificationOpened notificationOpenedDelegate;

        public UnityBuilder HandleNotificationOpened(NotificationOpened inNotificationOpenedDelegate)
        {
            notificationOpenedDelegate = inNotificationOpenedDelegate;
            return this;
        }

        public void EndInit()
        {
            AppId = appID;
            Debug.Log("[onesignal] init " + appID);
        }
    }

    public static UnityBuilder StartInit(string appID)
    {
        UnityBuilder builder = new UnityBuilder();
        builder.appID = appID;
        return builder;
    }

    public static void SendTag(string tagName, string tagValue)
    {
        Tags[tagName] = tagValue;
        Debug.Log("[onesignal] tag " + tagName + " = " + tagValue);
    }

    // Answers a copy, so the callback may send tags while it reads them.
    public static void GetTags(TagsReceived inTagsReceivedDelegate)
    {
        Dictionary<string, object> copy = new Dictionary<string, object>();
        foreach (KeyValuePair<string, string> tag in Tags)
        {
            copy[tag.Key] = tag.Value;
        }
        NextFrame.Run(() => inTagsReceivedDelegate(copy));
    }
}
