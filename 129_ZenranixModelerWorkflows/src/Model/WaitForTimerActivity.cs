/*
 * Defines a timer activity whose only state is an optional Delay expression held in an undo-aware
 * field. The expression is post-processed in a full workflow expression context that expects a
 * DateTime. Validation runs the base activity check, flags a missing delay, then lets the
 * expression check itself. Usages inside the expression are collected under the name "Delay".
 */
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Microflows;
using Zenranix.Modeler.Microflows.Expressions;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Projects.Postprocessing;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Undo;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Workflows.Expressions;

namespace Zenranix.Modeler.Workflows.Model
{
    [UINameAttribute("Timer")]
    [ModelClass("Workflows", "WaitForTimerActivity", SdkName = "Workflows$WaitForTimerActivity")]
    public sealed class WaitForTimerActivity : WorkflowActivity, ITemplateContainer, IPostprocess, IActionBoundaryEvent, IHasUsages
    {
        readonly UndoAware<MicroflowExpression> _delay;

        public override string GetNamePrefix()
        {
            return "timer";
        }

        public IMicroflowExpressionContext CreateExpressionContext(params DataType[] expectedTypes)
        {
            return WorkflowExpressionContext.CreateFullExpressionContext(this, expectedTypes);
        }

        public void Postprocess()
        {
            // DateTime is passed as the expected result type; when Delay is null, post-processing
            // is skipped.
            Delay?.PostProcess(CreateExpressionContext(DataType.DateTime));
        }

        internal override void Check(IProblems problems)
        {
            base.Check(problems);

            const string timer = "Timer";

            // The property is optional in storage but required for a valid model: a null delay
            // adds CE0126 at the Timer property, and the null-conditional call below then does
            // nothing.
            if (Delay == null)
                problems.AddError(ProblemDescriptions.CE0126__MISSING_VALUE(timer)).AtProperty(this, timer);
            Delay?.Check(this, problems, timer);
        }

        public WaitForTimerActivity(Flow container) : base(container)
        {
            this._delay = new UndoAware<MicroflowExpression>(this);
        }

        /// <summary>
        /// Gets or sets the delay of the timer
        /// </summary>
        [ModelProperty("Delay", SdkName = "delay", RetentionType = RetentionType.ExceptClone, Optional = true)]
        public MicroflowExpression Delay
        {
            get
            {
                return _delay.Value;
            }
            set
            {
                _delay.Value = value;
            }
        }

        public void CollectUsages(AddUsageCallback addUsage)
        {
            // With no delay there is nothing to report; otherwise the expression's usages are
            // recorded under "Delay".
            if (Delay != null)
            {
                Delay.CollectUsages(this, new UsagesInfo(addUsage), "Delay");
            }
        }

        public override string GetHelpPageName()
        {
            return "timer";
        }
    }
}
