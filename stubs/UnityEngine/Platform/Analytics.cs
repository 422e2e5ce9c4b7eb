// Stand-in for the analytics SDK that reports game events, not its code: it records each event.
using System.Collections.Generic;

namespace Platform
{
    public static class Analytics
    {
        public static readonly List<string> Events = new List<string>();

        public static void Track(string appId, string appKey, string eventName, string userId)
        {
            Events.Add(eventName + ":" + userId);
        }
    }
}
