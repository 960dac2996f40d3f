/*
 * Holds a single multiplier for a schedule owned by a ScheduledEvent. It is kept in an UndoAware
 * wrapper that starts at DEFAULT_MULTIPLIER and is read or written through the Multiplier
 * property.
 */
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Undo;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.ScheduledEvents
{
    [ModelClass("ScheduledEvents", "MinuteSchedule", SdkName = "ScheduledEvents$MinuteSchedule")]
    public sealed class MinuteSchedule : Schedule
    {
        public const int DEFAULT_MULTIPLIER = 1;

        private readonly UndoAware<int> _multiplier;

        public MinuteSchedule(ScheduledEvent container) : base(container)
        {
            _multiplier = new UndoAware<int>(this, DEFAULT_MULTIPLIER);
        }

        #region Model properties

        /// <summary>
        /// The setter takes any int, including zero or a negative value, without a check.
        /// </summary>
        [ModelProperty(nameof(Multiplier), RetentionType.Save, SdkName = "multiplier")]
        public int Multiplier
        {
            get => _multiplier.Value;
            set => _multiplier.Value = value;
        }
        #endregion
    }
}
