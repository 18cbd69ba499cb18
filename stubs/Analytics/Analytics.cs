// Stand-in for Unity Analytics (UnityEngine.Analytics): custom events are kept in memory and printed;
// nothing is sent anywhere (SDK stand-in; not Unity's code).
using System.Collections.Generic;

namespace UnityEngine.Analytics
{
    public static class Analytics
    {
        // Stand-in: every custom event sent, in order (name, a copy of its data). Tests read and clear it.
        public static readonly List<KeyValuePair<string, Dictionary<string, object>>> Events =
            new List<KeyValuePair<string, Dictionary<string, object>>>();

        public static void CustomEvent(string customEventName, IDictionary<string, object> eventData)
        {
            Dictionary<string, object> data = new Dictionary<string, object>(eventData);
            Events.Add(new KeyValuePair<string, Dictionary<string, object>>(customEventName, data));
            List<string> pairs = new List<string>();
            foreach (KeyValuePair<string, object> pair in data)
            {
                pairs.Add(pair.Key + "=" + pair.Value);
            }
            Debug.Log("[analytics] " + customEventName + " " + string.Join(", ", pairs));
        }

        public static void FlushEvents()
        {
            Debug.Log("[analytics] flush (" + Events.Count + " events)");
        }
    }
}
