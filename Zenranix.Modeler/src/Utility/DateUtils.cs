using System;

namespace Zenranix.Modeler.Utility
{
    public static class DateUtils
    {
        /// <summary>
        /// The same date and time marked as UTC (no conversion: only the kind changes).
        /// </summary>
        public static DateTime WithUtcKind(DateTime dateTime)
        {
            return DateTime.SpecifyKind(dateTime, DateTimeKind.Utc);
        }

        /// <summary>
        /// How long ago the moment was, in words ("5 minutes ago", "yesterday"); a moment more than
        /// a week back (or in the future) gives its date. Written from its caller (014 RssItemControl,
        /// an RSS item's publish date).
        /// </summary>
        public static string ToRelativeString(this DateTime dateTime)
        {
            var elapsed = DateTime.Now - dateTime.ToLocalTime();
            if (elapsed < TimeSpan.Zero || elapsed.TotalDays >= 7)
                return dateTime.ToLocalTime().ToShortDateString();
            if (elapsed.TotalMinutes < 1)
                return "just now";
            if (elapsed.TotalHours < 1)
                return Plural((int)elapsed.TotalMinutes, "minute") + " ago";
            if (elapsed.TotalDays < 1)
                return Plural((int)elapsed.TotalHours, "hour") + " ago";
            if ((int)elapsed.TotalDays == 1)
                return "yesterday";
            return Plural((int)elapsed.TotalDays, "day") + " ago";
        }

        private static string Plural(int count, string unit) => count == 1 ? $"1 {unit}" : $"{count} {unit}s";
    }
}
