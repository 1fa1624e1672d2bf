// Stand-in for the Facebook SDK: Init marks it initialized and app events are only logged (by name).
using System.Collections.Generic;
using UnityEngine;

namespace Facebook.Unity
{
    public static class FB
    {
        static FB()
        {
            EngineHooks.OnReset += () => IsInitialized = false;
        }

        public static bool IsInitialized { get; private set; }

        public static void Init()
        {
            IsInitialized = true;
            Debug.Log("FB: Init");
        }

        /// <summary>Logs the event's name (the game passes no value or parameters).</summary>
        public static void LogAppEvent(string logEvent, float? valueToSum = null, Dictionary<string, object> parameters = null)
        {
            Debug.Log("FB: LogAppEvent " + logEvent);
        }
    }
}
