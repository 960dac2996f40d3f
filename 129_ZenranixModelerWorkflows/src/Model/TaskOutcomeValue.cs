/*
 * Wraps a task outcome as a flow value in an undo-aware wrapper and rejects null both in the
 * public constructor and in the setter. Equality is by object identity of the outcome, not by its
 * caption.
 */
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Utility;
using System;
using Zenranix.Common;

namespace Zenranix.Modeler.Workflows.Model
{
    [ModelClass("Workflows", "TaskOutcomeValue", SdkName = "Workflows$TaskOutcomeValue")]
    public sealed class TaskOutcomeValue : FlowValue
    {
        private readonly UndoAware<WorkflowTaskOutcome> _outcome;

        public TaskOutcomeValue(Flow container, [NotNull] WorkflowTaskOutcome outcome)
            : this(container)
        {
            if (outcome == null) throw new ArgumentNullException(nameof(outcome));
            // The chained private constructor has already stored a wrapper holding null; this line
            // replaces it with one seeded by the given outcome.
            _outcome = new UndoAware<WorkflowTaskOutcome>(this, outcome);
        }

        public override string ToCaption()
        {
            return Outcome.Caption;
        }

        internal override bool IsEqualTo(FlowValue otherValue)
        {
            return otherValue as TaskOutcomeValue is var other && other != null && ReferenceEquals(other.Outcome, Outcome);
        }

        #region Model properties

        [ModelProperty("OutcomePointer", SdkName = "outcome", StorageType = StorageType.Embedded)]
        public WorkflowTaskOutcome Outcome
        {
            get { return _outcome.Value; }
            set
            {
                if (value == null) throw new ArgumentNullException(nameof(value));
                _outcome.Value = value;
            }
        }

        #endregion

        /// <summary>
        /// This constructor leaves the outcome null, and ToCaption dereferences Outcome, so Outcome
        /// must be set before a caption is asked for.
        /// </summary>
        TaskOutcomeValue(Flow container) : base(container)
        {
            _outcome = new UndoAware<WorkflowTaskOutcome>(this, null);
        }
    }
}
