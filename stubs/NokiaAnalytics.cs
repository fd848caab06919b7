// Stand-in for Nokia.Analytics, the usage statistics service: it keeps each entry it is sent and
// writes it to standard error.
using System;
using System.Collections.Generic;

namespace Nokia.Analytics
{
    public class AnalyticsSendStatusArgs : EventArgs
    {
    }

    public static class AnalyticsService
    {
        public static readonly List<string> Entries = new List<string>();

        public static void LogUserEvent(string text)
        {
            Entries.Add(text);
            Console.Error.WriteLine("analytics: " + text);
        }
    }
}
