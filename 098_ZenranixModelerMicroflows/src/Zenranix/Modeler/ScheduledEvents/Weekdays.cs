/*
 * Converts between the model's Weekday enum, System.DayOfWeek and the FirstDayOfWeekEnum setting,
 * so schedule code can move between the framework's day values and the model's own. ScheduledEvent
 * calls FromDayOfWeek to turn the weekday of StartDateTime into the single entry of a new
 * WeekSchedule. Each method matches members by name rather than by numeric value, and any value
 * not listed reaches the default branch and throws.
 */
using Eto.Forms;
using Zenranix.Modeler.Settings;
using System;
using System.Globalization;

namespace Zenranix.Modeler.ScheduledEvents
{
    public class Weekdays
    {
        /// <summary>
        /// Because matching is by name, this stays correct even if Weekday's numeric values differ
        /// from DayOfWeek's; for example, Weekday.Sunday becomes DayOfWeek.Sunday (0).
        /// </summary>
        public static DayOfWeek ToDayOfWeek(Weekday weekday)
        {
            switch (weekday)
            {
                case Weekday.Sunday:
                    return DayOfWeek.Sunday;
                case Weekday.Monday:
                    return DayOfWeek.Monday;
                case Weekday.Tuesday:
                    return DayOfWeek.Tuesday;
                case Weekday.Wednesday:
                    return DayOfWeek.Wednesday;
                case Weekday.Thursday:
                    return DayOfWeek.Thursday;
                case Weekday.Friday:
                    return DayOfWeek.Friday;
                case Weekday.Saturday:
                    return DayOfWeek.Saturday;
                default:
                    throw new Exception($"Unsupported week day: {weekday}");
            }
        }

        /// <summary>
        /// A DayOfWeek taken from a DateTime is always one of the seven cases, so the default
        /// branch is hit only by an out-of-range value cast to DayOfWeek.
        /// </summary>
        public static Weekday FromDayOfWeek(DayOfWeek dayOfWeek)
        {
            switch (dayOfWeek)
            {
                case DayOfWeek.Sunday:
                    return Weekday.Sunday;
                case DayOfWeek.Monday:
                    return Weekday.Monday;
                case DayOfWeek.Tuesday:
                    return Weekday.Tuesday;
                case DayOfWeek.Wednesday:
                    return Weekday.Wednesday;
                case DayOfWeek.Thursday:
                    return Weekday.Thursday;
                case DayOfWeek.Friday:
                    return Weekday.Friday;
                case DayOfWeek.Saturday:
                    return Weekday.Saturday;
                default:
                    throw new Exception($"Unsupported day of week: {dayOfWeek}");
            }
        }

        /// <summary>
        /// Only Default depends on the environment: it goes through FromDayOfWeek, while every
        /// named setting maps straight to the Weekday of the same name.
        /// </summary>
        public static Weekday FromFirstDayOfWeek(FirstDayOfWeekEnum dayOfWeek)
        {
            switch (dayOfWeek)
            {
                case FirstDayOfWeekEnum.Default:
                    // Default follows CurrentCulture when the call is made. The same setting can
                    // therefore give Sunday under en-US and Monday under en-GB.
                    return FromDayOfWeek(CultureInfo.CurrentCulture.DateTimeFormat.FirstDayOfWeek);
                case FirstDayOfWeekEnum.Sunday:
                    return Weekday.Sunday;
                case FirstDayOfWeekEnum.Monday:
                    return Weekday.Monday;
                case FirstDayOfWeekEnum.Tuesday:
                    return Weekday.Tuesday;
                case FirstDayOfWeekEnum.Wednesday:
                    return Weekday.Wednesday;
                case FirstDayOfWeekEnum.Thursday:
                    return Weekday.Thursday;
                case FirstDayOfWeekEnum.Friday:
                    return Weekday.Friday;
                case FirstDayOfWeekEnum.Saturday:
                    return Weekday.Saturday;
                default:
                    throw new Exception($"Unsupported first day of week: {dayOfWeek}");
            }
        }
    }
}
