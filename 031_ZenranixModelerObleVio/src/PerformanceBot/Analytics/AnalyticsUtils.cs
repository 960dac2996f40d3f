/*
 * Converts Unix seconds into an ISO 8601 round-trip string with a zero UTC offset.
 */
using System;

namespace Zenranix.Modeler.ObleVio.PerformanceBot.Analytics
{
    static class AnalyticsUtils
    {
        public static string FormatTimeStamp(long timestamp)
        {
            return DateTimeOffset.FromUnixTimeSeconds(timestamp).ToString("O");
        }
    }
}
