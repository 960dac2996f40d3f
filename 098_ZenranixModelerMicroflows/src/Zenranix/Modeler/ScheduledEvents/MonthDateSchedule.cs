/*
 * Adds a day-of-month value to the multiplier, month offset, hour and minute that MonthSchedule
 * already holds. The base constructor runs first, then the day is seeded from
 * DEFAULT_DAY_OF_MONTH.
 */
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Undo;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.ScheduledEvents
{
    [ModelClass("ScheduledEvents", "MonthDateSchedule", SdkName = "ScheduledEvents$MonthDateSchedule")]
    public sealed class MonthDateSchedule : MonthSchedule
    {
        public const int DEFAULT_DAY_OF_MONTH = 1;

        private readonly UndoAware<int> _dayOfMonth;

        public MonthDateSchedule(ScheduledEvent container) : base(container)
        {
            _dayOfMonth = new UndoAware<int>(this, DEFAULT_DAY_OF_MONTH);
        }

        #region Model properties

        /// <summary>
        /// Any int is accepted, so 0, or 31 for a shorter month, is stored unchanged.
        /// </summary>
        [ModelProperty(nameof(DayOfMonth), RetentionType.Save, SdkName = "dayOfMonth")]
        public int DayOfMonth
        {
            get => _dayOfMonth.Value;
            set => _dayOfMonth.Value = value;
        }          
        #endregion
    }
}
