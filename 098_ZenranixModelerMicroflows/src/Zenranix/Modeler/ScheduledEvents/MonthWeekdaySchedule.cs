/*
 * Adds a DaySelector and a Weekday value on top of the shared month settings from MonthSchedule.
 * Both enum values are kept in UndoAware wrappers, which the constructor seeds after the base
 * constructor has set up its four fields.
 */
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Undo;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.ScheduledEvents
{
    [ModelClass("ScheduledEvents", "MonthWeekdaySchedule", SdkName = "ScheduledEvents$MonthWeekdaySchedule")]
    public sealed class MonthWeekdaySchedule : MonthSchedule
    {
        /// <summary>
        /// A new instance starts at DaySelector.First and Weekday.Sunday, since the constructor
        /// hands these constants to the wrappers.
        /// </summary>
        public const DaySelector DEFAULT_DAY_SELECTOR = DaySelector.First;
        public const Weekday DEFAULT_WEEKDAY = Weekday.Sunday;

        private readonly UndoAware<DaySelector> _daySelector;
        private readonly UndoAware<Weekday> _weekday;

        public MonthWeekdaySchedule(ScheduledEvent container) : base(container)
        {
            _daySelector = new UndoAware<DaySelector>(this, DEFAULT_DAY_SELECTOR);
            _weekday = new UndoAware<Weekday>(this, DEFAULT_WEEKDAY);
        }

        #region Model properties

        [ModelProperty(nameof(DaySelector), RetentionType.Save, SdkName = "daySelector")]
        public DaySelector DaySelector
        {
            get => _daySelector.Value;
            set => _daySelector.Value = value;
        }

        [ModelProperty(nameof(Weekday), RetentionType.Save, SdkName = "weekday")]
        public Weekday Weekday
        {
            get => _weekday.Value;
            set => _weekday.Value = value;
        }   
        #endregion
    }
}
