using System.Collections.Generic;
using System.Linq;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Storage;

namespace Zenranix.Modeler.Workflows.Model
{
    [ModelClass("Workflows", "StartWorkflowActivity", SdkName = "Workflows$StartWorkflowActivity")]
    public sealed class StartWorkflowActivity : WorkflowActivity
    {
        /// <summary>
        /// A start step needs no incoming flow.
        /// </summary>
        protected bool RequiresIncomingFlow { get { return false; } }

        public override string GetNamePrefix()
        {
            return "start";
        }

        internal override void Check(IProblems problems)
        {
            base.Check(problems);
            // Any incoming flow is an error for the start step.
            if (IncomingFlows.Any())
                problems.AddError(ProblemDescriptions.CE6669__START_ACTIVITY_CANNOT_HAVE_INCOMING_FLOWS).At(this);
            // Only more than one outgoing flow is reported here; having none is not flagged by
            // this method.
            if (OutgoingFlows.Count() > 1)
                problems.AddError(ProblemDescriptions.CE6670__START_ACTIVITY_MUST_HAVE_EXACTLY_ONE_OUTGOING_FLOW).At(this);
        }

        /// <summary>
        /// The activities of the flow follow each other: those before the start step stand for its
        /// incoming flows, the one after it for its outgoing flow.
        /// </summary>
        private IEnumerable<WorkflowActivity> IncomingFlows => Container.Activities.TakeWhile(activity => activity != this);

        private IEnumerable<WorkflowActivity> OutgoingFlows => Container.Activities.SkipWhile(activity => activity != this).Skip(1).Take(1);

        public StartWorkflowActivity(Flow container)
            : base(container)
        {
        }
    }
}
