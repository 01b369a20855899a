// Stand-in for the Facebook Unity SDK (Facebook.Unity.FB): Init calls back initialized;
// ActivateApp and LogAppEvent print what they would send.
using System;
using System.Collections.Generic;
using System.Linq;

namespace Facebook.Unity
{
    public delegate void InitDelegate();

    public delegate void HideUnityDelegate(bool isUnityShown);

    public static class FB
    {
        public static bool IsInitialized { get; private set; }

        public static void Init(InitDelegate onInitComplete, HideUnityDelegate onHideUnity = null)
        {
            IsInitialized = true;
            Console.WriteLine("[Facebook] Init");

            if (onInitComplete != null)
                onInitComplete();
        }

        public static void ActivateApp()
        {
            Console.WriteLine("[Facebook] ActivateApp");
        }

        /// <summary>
        /// Prints the event: its name, the value to sum if any, then its parameters.
        /// </summary>
        public static void LogAppEvent(string logEvent, float? valueToSum = null, Dictionary<string, object> parameters = null)
        {
            string line = "[Facebook] LogAppEvent " + logEvent;
            if (valueToSum.HasValue)
                line += " " + valueToSum.Value.ToString(System.Globalization.CultureInfo.InvariantCulture);
            if (parameters != null)
                line += " {" + string.Join(", ", parameters.Select(pair => pair.Key + "=" + pair.Value)) + "}";

            Console.WriteLine(line);
        }
    }
}
