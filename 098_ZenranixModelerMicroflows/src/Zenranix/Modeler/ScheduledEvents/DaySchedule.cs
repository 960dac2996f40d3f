/*
 * Holds an hour-of-day and a minute-of-hour value for a schedule owned by a ScheduledEvent. Each
 * value sits in its own UndoAware wrapper, which the constructor creates from the constants, and
 * the two properties read and write straight through those wrappers.
 */
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Undo;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.ScheduledEvents
{
    [ModelClass("ScheduledEvents", "DaySchedule", SdkName = "ScheduledEvents$DaySchedule")]
    public sealed class DaySchedule : Schedule
    {
        public const int DEFAULT_HOUR_OF_DAY = 0;
        public const int DEFAULT_MINUTE_OF_HOUR = 0;

        private readonly UndoAware<int> _hourOfDay;
        private readonly UndoAware<int> _minuteOfHour;

        public DaySchedule(ScheduledEvent container) : base(container)
        {
            _hourOfDay = new UndoAware<int>(this, DEFAULT_HOUR_OF_DAY);
            _minuteOfHour = new UndoAware<int>(this, DEFAULT_MINUTE_OF_HOUR);
        }

        #region Model properties

        /// <summary>
        /// Neither setter checks a range, so any int, including a negative one or one above 23, is
        /// stored as given.
        /// </summary>
        [ModelProperty(nameof(HourOfDay), RetentionType.Save, SdkName = "hourOfDay")]
        public int HourOfDay
        {
            get => _hourOfDay.Value;
            set => _hourOfDay.Value = value;
        }

        [ModelProperty(nameof(MinuteOfHour), RetentionType.Save, SdkName = "minuteOfHour")]
        public int MinuteOfHour
        {
            get => _minuteOfHour.Value;
            set => _minuteOfHour.Value = value;
        }
        #endregion
    }
}
