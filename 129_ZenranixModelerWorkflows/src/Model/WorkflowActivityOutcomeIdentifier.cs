/*
 * Identifier for an activity outcome, named within its parent workflow activity.
 */
using System.Collections.Generic;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Storage;

namespace Zenranix.Modeler.Workflows.Model
{
    #region Identifier
    public class WorkflowActivityOutcomeIdentifier : IdentifierWithParent<WorkflowActivityOutcomeIdentifier, WorkflowActivityOutcome, WorkflowActivity>
    {
        public WorkflowActivityOutcomeIdentifier(Identifier<WorkflowActivity> parentId, string name) : base(parentId, name)
        {
        }

        /// <summary>
        /// Outcome names are matched against the parent activity's PossibleOutcomes.
        /// </summary>
        protected override IEnumerable<WorkflowActivityOutcome> GetObjectsInSameScope(WorkflowActivity parent)
        {
            return parent.PossibleOutcomes;
        }

        [FromStorage]
        public static new WorkflowActivityOutcomeIdentifier FromString(string text)
        {
            // Adds the activity level after module and workflow, one level deeper than
            // WorkflowActivityIdentifier.FromString, before the outcome name.
            return Identifier.FromString<WorkflowActivityOutcomeIdentifier>(text, typeof(ModuleIdentifier), typeof(WorkflowIdentifier), typeof(WorkflowActivityIdentifier));
        }
    }
    #endregion
}
