/*
 * Holds a multiplier and a minute offset for a schedule owned by a ScheduledEvent. Each value is
 * kept in its own UndoAware wrapper that the constructor seeds from the constants, and the
 * properties pass reads and writes straight to those wrappers.
 */
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Undo;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.ScheduledEvents
{
    [ModelClass("ScheduledEvents", "HourSchedule", SdkName = "ScheduledEvents$HourSchedule")]
    public sealed class HourSchedule : Schedule
    {
        /// <summary>
        /// A new instance starts with a multiplier of 1 and an offset of 0, because the constructor
        /// passes these constants to the wrappers.
        /// </summary>
        public const int DEFAULT_MULTIPLIER = 1;
        public const int DEFAULT_MINUTE_OFFSET = 0;

        private readonly UndoAware<int> _multiplier;
        private readonly UndoAware<int> _minuteOffset;

        public HourSchedule(ScheduledEvent container) : base(container)
        {
            _multiplier = new UndoAware<int>(this, DEFAULT_MULTIPLIER);
            _minuteOffset = new UndoAware<int>(this, DEFAULT_MINUTE_OFFSET);
        }

        #region Model properties

        [ModelProperty(nameof(Multiplier), RetentionType.Save, SdkName = "multiplier")]
        public int Multiplier
        {
            get => _multiplier.Value;
            set => _multiplier.Value = value;
        }

        [ModelProperty(nameof(MinuteOffset), RetentionType.Save, SdkName = "minuteOffset")]
        public int MinuteOffset
        {
            get => _minuteOffset.Value;
            set => _minuteOffset.Value = value;
        }
        #endregion
    }
}
