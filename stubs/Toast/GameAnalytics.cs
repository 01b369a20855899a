// Stand-in for NHN Toast Analytics (Toast.Analytics.GameAnalytics): traceEvent prints the event
// it would send.
using System;
using System.Globalization;

namespace Toast.Analytics
{
    public static class GameAnalytics
    {
        /// <summary>
        /// Prints the event as "type / code / param1" (then param2 when given), value and level; 0 is success.
        /// </summary>
        public static int traceEvent(string eventType, string eventCode, string param1, string param2, double value, int level)
        {
            string line = "[Toast] traceEvent " + eventType + " / " + eventCode + " / " + param1;
            if (string.IsNullOrEmpty(param2) == false)
                line += " / " + param2;
            line += " (value " + value.ToString(CultureInfo.InvariantCulture) + ", level " + level + ")";

            Console.WriteLine(line);
            return 0;
        }
    }
}
