// Stand-in for the analytics service SDK: each event becomes one log line.
using UnityEngine;

namespace GameAnalyticsSDK
{
    public enum GAErrorSeverity { Debug = 1, Warning = 3 } // the SDK's numbers

    public static class GameAnalytics
    {
        public static void NewDesignEvent(string eventName)
        {
            UnityEngine.Debug.Log("[analytics] design: " + eventName);
        }

        public static void NewErrorEvent(GAErrorSeverity severity, string message)
        {
            UnityEngine.Debug.Log("[analytics] error (" + severity + "): " + message);
        }
    }
}
