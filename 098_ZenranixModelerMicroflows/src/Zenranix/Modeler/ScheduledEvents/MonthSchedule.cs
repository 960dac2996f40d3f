/*
 * Forms the abstract base for the month-based schedules and holds the settings that
 * MonthDateSchedule and MonthWeekdaySchedule share: a multiplier, a month offset, an hour of day
 * and a minute of hour. Each value lives in an UndoAware wrapper created by the protected
 * constructor. That constructor runs before a subclass constructor adds its own fields. The
 * properties simply forward to those wrappers.
 */
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Undo;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.ScheduledEvents
{
    [ModelClass("ScheduledEvents", "MonthSchedule", SdkName = "ScheduledEvents$MonthSchedule")]
    public abstract class MonthSchedule : Schedule
    {
        /// <summary>
        /// With these defaults a new instance has a multiplier of 1, an offset of 0 and a time of
        /// 00:00.
        /// </summary>
        public const int DEFAULT_MULTIPLIER = 1;
        public const int DEFAULT_MONTH_OFFSET = 0;
        public const int DEFAULT_HOUR_OF_DAY = 0;
        public const int DEFAULT_MINUTE_OF_HOUR = 0;

        private readonly UndoAware<int> _multiplier;
        private readonly UndoAware<int> _monthOffset;
        private readonly UndoAware<int> _hourOfDay;
        private readonly UndoAware<int> _minuteOfHour;

        protected MonthSchedule(ScheduledEvent container) : base(container)
        {
            _multiplier = new UndoAware<int>(this, DEFAULT_MULTIPLIER);
            _monthOffset = new UndoAware<int>(this, DEFAULT_MONTH_OFFSET);
            _hourOfDay = new UndoAware<int>(this, DEFAULT_HOUR_OF_DAY);
            _minuteOfHour = new UndoAware<int>(this, DEFAULT_MINUTE_OF_HOUR);
        }

        #region Model properties

        [ModelProperty(nameof(Multiplier), RetentionType.Save, SdkName = "multiplier")]
        public int Multiplier
        {
            get => _multiplier.Value;
            set => _multiplier.Value = value;
        }

        /// <summary>
        /// Like the other setters here, this one stores any int unchecked, such as a negative
        /// offset.
        /// </summary>
        [ModelProperty(nameof(MonthOffset), RetentionType.Save, SdkName = "monthOffset")]
        public int MonthOffset
        {
            get => _monthOffset.Value;
            set => _monthOffset.Value = value;
        }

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
