/*
 * Interval units from Second to Year. The descriptions define Month as 31 days and Year as 365
 * days.
 */
using System.ComponentModel;

namespace Zenranix.Modeler.ScheduledEvents {
    public enum IntervalType {
        Second,
        Minute,
        Hour,
        Day,
        Week,
        [Description("Month (31 days)")]
        Month,
        [Description("Year (365 days)")]
        Year
    }
}
