/*
 * Models a timer boundary event that does not interrupt its activity. It holds an optional
 * first-execution-time expression and an optional recurrence, both in UndoAware. Check requires
 * the expression to be present, Postprocess reprocesses it expecting a DateTime, and CollectUsages
 * reports what the expression refers to.
 */
using System;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Internationalization;
using Zenranix.Modeler.Microflows;
using Zenranix.Modeler.Microflows.Expressions;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Undo;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Workflows.Expressions;

namespace Zenranix.Modeler.Workflows.Model
{
    [ModelClass("Workflows", "NonInterruptingTimerBoundaryEvent", SdkName = "Workflows$NonInterruptingTimerBoundaryEvent")]
    public sealed class NonInterruptingTimerBoundaryEvent : BoundaryEvent, IActionBoundaryEvent
    {
        public override string GetNamePrefix()
        {
            return "Timer";
        }
        /// <summary>
        /// Builds the full workflow expression context for this event, limited to the given
        /// expected types.
        /// </summary>
        public IMicroflowExpressionContext CreateExpressionContext(params DataType[] expectedTypes)
        {
            return WorkflowExpressionContext.CreateFullExpressionContext(this, expectedTypes);
        }
        public void Postprocess()
        {
            // Does nothing when no first execution time is set.
            FirstExecutionTime?.PostProcess(CreateExpressionContext(DataType.DateTime));
        }

        internal override void Check(IProblems problems)
        {
            base.Check(problems);
            // The localized "Timer" string is used both inside the error text and as the property
            // name the problem is attached to.
            var timerString = (string)Localizations.I18n("Timer");
            if (FirstExecutionTime == null) 
                problems.AddError(ProblemDescriptions.CE0126__MISSING_VALUE(timerString)).AtProperty(this, timerString);
            else 
                FirstExecutionTime.Check(this, problems, timerString);
        }

        public NonInterruptingTimerBoundaryEvent(IBoundaryEventContainer container)
            : base(container)
        {
            _firstExecutionTime = new UndoAware<MicroflowExpression>(this, null);
            _recurrence = new UndoAware<Recurrence>(this, null);
        }

        #region Properties

        [ModelProperty("FirstExecutionTime", RetentionType.Full, SdkName = "firstExecutionTime", Optional = true)]
        public MicroflowExpression? FirstExecutionTime
        {
            get { return _firstExecutionTime.Value; }
            set { _firstExecutionTime.Value = value; }
        }

        [ModelProperty("Recurrence", RetentionType.Full, IsPublic = true, SdkName = "recurrence", Optional = true)]
        public Recurrence? Recurrence
        {
            get => _recurrence.Value;
            // A null value clears the recurrence. Only a non-null recurrence is given this event
            // as its container.
            set
            {
                _recurrence.Value = value;
                if (value != null) value.Container = this;
            }
        }

        private readonly UndoAware<MicroflowExpression?> _firstExecutionTime;
        private readonly UndoAware<Recurrence?> _recurrence;
        #endregion

        /// <summary>
        /// Only the first-execution-time expression is reported; the recurrence adds no usages.
        /// </summary>
        public void CollectUsages(AddUsageCallback addUsage)
        {
            if (FirstExecutionTime != null)
            {
                FirstExecutionTime.CollectUsages(this, new UsagesInfo(addUsage), "First execution time");
            }
        }
    }
}
