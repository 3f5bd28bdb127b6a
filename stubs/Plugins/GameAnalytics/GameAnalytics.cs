// A plain stand-in of an analytics service for this project.
using System;
using System.Collections.Generic;

namespace GameAnalyticsSDK
{
    /// <summary>
    /// Records each event, e.g. "design GamePlay:Revive 30" or "progression Complete:Tutorial:Step3".
    /// </summary>
    public static class GameAnalytics
    {
        public static readonly List<string> Events = new List<string>();

        public static void Initialize()
        {
            // Only prints, while the GameAnalytics SDK sets itself up here to send events; this
            // stub records events whether or not this was called.
            Console.WriteLine("[GA] initialize");
        }

        public static void NewProgressionEvent(GAProgressionStatus progressionStatus, string progression01, string progression02)
        {
            Record("progression " + progressionStatus + ":" + progression01 + ":" + progression02);
        }

        public static void NewDesignEvent(string eventName)
        {
            Record("design " + eventName);
        }

        public static void NewDesignEvent(string eventName, float eventValue)
        {
            Record("design " + eventName + " " + eventValue);
        }

        private static void Record(string gaEvent)
        {
            Events.Add(gaEvent);
            Console.WriteLine("[GA] " + gaEvent);
        }
    }
}
