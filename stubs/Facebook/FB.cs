// Stand-in for the Facebook SDK: Init marks it initialized and app events are only logged.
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

        /// <summary>Logs the event, its value and its parameters on one line.</summary>
        public static void LogAppEvent(string logEvent, float? valueToSum = null, Dictionary<string, object> parameters = null)
        {
            string line = "FB: LogAppEvent " + logEvent;
            if (valueToSum.HasValue)
            {
                line += " " + valueToSum.Value;
            }
            if (parameters != null)
            {
                foreach (KeyValuePair<string, object> pair in parameters)
                {
                    line += " " + pair.Key + "=" + pair.Value;
                }
            }
            Debug.Log(line);
        }
    }
}
