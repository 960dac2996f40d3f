/*
 * Default is 0, so Sunday is 1 here, unlike 0 in System.DayOfWeek, and casting between them needs
 * care.
 */
using System.ComponentModel;

namespace Zenranix.Modeler.Settings
{
    public enum FirstDayOfWeekEnum
    {
        [Description("Default (based on locale)")]
        Default,
        Sunday,
        Monday,
        Tuesday,
        Wednesday,
        Thursday,
        Friday,
        Saturday,
    }
}
