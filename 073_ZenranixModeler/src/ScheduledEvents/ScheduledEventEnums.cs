/*
 * Enums for scheduled events: the unit of a repeating interval, and whether times are read as UTC
 * or as server time.
 */
using System.ComponentModel;
using System.Runtime.CompilerServices;
using Zenranix.Common;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Microflows;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Settings;

namespace Zenranix.Modeler.ScheduledEvents
{
    public enum IntervalType
    {
        Second,
        Minute,
        Hour,
        Day,
        Week,
        /// <summary>
        /// According to their Description texts, Month and Year are fixed spans of 31 and 365 days,
        /// not calendar months or years.
        /// </summary>
        [Description("Month (31 days)")]
        Month,
        [Description("Year (365 days)")]
        Year
    }

    public enum TimeZoneEnum
    {
        UTC,
        Server
    }
}
