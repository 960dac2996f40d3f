/*
 * Models a scheduled event document: a start time, time zone, interval and interval type, a target
 * microflow identifier and an enabled flag. Each value sits in an UndoAware field owned by this
 * document, and most public setters route their changes through UndoManager. The start time is
 * written through a private storage property, and the public setter in front of it rejects non-UTC
 * values. CollectUsages reports the microflow reference, and Check validates it: it must be
 * present and must pass the signature check, and the resolved microflow must not apply entity
 * access.
 */
using System;
using Zenranix.Common;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Microflows;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Undo;

namespace Zenranix.Modeler.ScheduledEvents
{
    [ModelClass("ScheduledEvents", "ScheduledEvent")]
    public class ScheduledEvent : NamedDocument, IScheduledEvent, IHasUsages
    {
        /// <summary>
        /// Each field wraps its value in an UndoAware owned by this event; the constructor seeds
        /// them all with defaults.
        /// </summary>
        private readonly UndoAware<DateTime> _startDateTime;
        private readonly UndoAware<TimeZoneEnum> _timeZone;
        private readonly UndoAware<int> _interval;
        private readonly UndoAware<IntervalType> _intervalType;
        private readonly UndoAware<MicroflowIdentifier> _microFlowId;
        private readonly UndoAware<Boolean> _enabled;

        public ScheduledEvent(IFolder container, string name)
            : base(container, name)
        {
            // The current time is passed through DateUtils.WithUtcKind before it is stored,
            // because the public StartDateTime setter accepts only values whose Kind is Utc.
            _startDateTime   = new UndoAware<DateTime>(this, DateUtils.WithUtcKind(DateTime.Now), false);
            _timeZone        = new UndoAware<TimeZoneEnum>(this, TimeZoneEnum.UTC, false);
            // Other defaults: interval 0 with IntervalType.Minute, no microflow and disabled, so
            // Check reports CE0077 until a microflow is chosen.
            _interval        = new UndoAware<int>(this, 0, false);
            _intervalType    = new UndoAware<IntervalType>(this, IntervalType.Minute, false);
            _microFlowId     = new UndoAware<MicroflowIdentifier>(this, null, false);
            _enabled         = new UndoAware<Boolean>(this, false, false);
        }

        /// <summary>
        /// Chains to the public constructor with an empty name, so this path gets the same
        /// defaults.
        /// </summary>
        [UsedImplicitly]
        protected ScheduledEvent(FolderBase container)
            : this(container, "")
        {
        }

        /// <summary>
        /// Every scheduled event reports itself as implicitly used, whatever its settings.
        /// </summary>
        public override bool UsedImplicitly
        {
            get { return true; }
        }

        #region IScheduledEvent Members

        /// <summary>
        /// The model attribute sits on this private property, so stored values are read and written
        /// here without passing the UTC check in the public setter.
        /// </summary>
        [ModelProperty("StartDateTime", RetentionType.Retain)]
        private DateTime StartDateTimeStorage
        {
            get => _startDateTime.Value;
            set => _startDateTime.Value = value;
        }

        public DateTime StartDateTime
        {
            get => StartDateTimeStorage;
            set
            {
                // Example: a value from DateTime.Now has Kind Local and throws ArgumentException;
                // DateTime.UtcNow passes and is stored.
                if (value.Kind != DateTimeKind.Utc)
                {
                    throw new ArgumentException($"{nameof(value)} should be an UTC DateTime.");
                }

                StartDateTimeStorage = value;
            }
        }

        [ModelProperty("TimeZone", RetentionType.Retain)]
        public TimeZoneEnum TimeZone
        {
            get => _timeZone.Value;
            set => UndoManager.PropDo(this, "time zone", delegate { _timeZone.Value = value; });
        }

        [ModelProperty("Interval", RetentionType.Retain)]
        public int Interval
        {
            get => _interval.Value;
            set => UndoManager.PropDo(this, "interval", delegate { _interval.Value = value; });
        }

        [ModelProperty("IntervalType", RetentionType.Retain)]
        public IntervalType IntervalType
        {
            get => _intervalType.Value;
            set => UndoManager.PropDo(this, "interval type", delegate { _intervalType.Value = value; });
        }

        /// <summary>
        /// Resolves MicroflowId against this document on every access, so renaming or removing the
        /// microflow changes what this returns.
        /// </summary>
        public IMicroflow Microflow => MicroflowId.Resolve(this);

        [ModelProperty("Microflow", RetentionType.Retain)]
        public MicroflowIdentifier MicroflowId
        {
            get => _microFlowId.Value;
            set => UndoManager.PropDo(this, "action", delegate { _microFlowId.Value = value; });
        }

        /// <summary>
        /// Unlike the other properties, Enabled uses RetentionType.Initial and is changed with
        /// UndoManager.Do rather than PropDo.
        /// </summary>
        [ModelProperty("Enabled", RetentionType.Initial)]
        public Boolean Enabled
        {
            get => _enabled.Value;
            set => UndoManager.Do(this, "enabled/disabled scheduled event", delegate { _enabled.Value = value; });
        }

        /// <summary>
        /// Exposes the inherited Documentation text under the model property name "Documentation"
        /// with runtime retention.
        /// </summary>
        [ModelProperty("Documentation", RetentionType.Runtime)]
        protected string RuntimeDocumentation => Documentation;

        #endregion

        #region IHasUsages Members

        /// <summary>
        /// Reports a single usage, from this event to its microflow identifier, through a
        /// UsagesInfo built around the callback.
        /// </summary>
        void IHasUsages.CollectUsages(AddUsageCallback addUsage)
        {
            var usages = new UsagesInfo(addUsage);
            usages.AddUsage(this, MicroflowId);
        }

        #endregion

        /// <summary>
        /// Base checks run first; the microflow checks follow.
        /// </summary>
        public override void Check(IProblems problems)
        {
            base.Check(problems);

            // A missing identifier yields CE0077 on the event, and no further microflow checks
            // run.
            if (MicroflowId == null)
                problems.AddError(ProblemDescriptions.CE0077__NO_MICROFLOW_SPECIFIED).At(this);
            else
            {
                var microflow = MicroflowId.Resolve(this);
                // The expected parameter types are given as an empty list and the return type as
                // DataType.Unknown; a failed Result becomes an error placed at the Microflow
                // property and at the microflow.
                Result result = MicroflowUtil.CheckSignature(microflow, new System.Collections.Generic.List<DataType>(), DataType.Unknown);
                problems.AddErrorIfFailed(result).AtProperty(this, "Microflow").At(microflow);

                // The signature result does not stop this check, so one microflow can produce both
                // errors.
                if (microflow.ApplyEntityAccess)
                    problems.AddError(ProblemDescriptions.CE0147__MICROFLOW_OF_SCHEDULED_EVENT_SHOULD_NOT_APPLY_ENTITY_ACCESS).AtProperty(this, "Microflow").At(microflow);
            }
        }

        /// <summary>
        /// Key of the help page opened for scheduled events.
        /// </summary>
        public override string GetHelpPageName()
        {
            return "scheduled-events";
        }
    }
}
