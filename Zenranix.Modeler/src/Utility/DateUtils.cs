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
    }
}
