/*
 * Identifier for a workflow activity, named within its parent workflow and parsed back from stored
 * text.
 */
using System.Collections.Generic;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Storage;

namespace Zenranix.Modeler.Workflows.Model
{
    #region Identifier
    public class WorkflowActivityIdentifier : IdentifierWithParent<WorkflowActivityIdentifier, WorkflowActivity, Workflow>
    {
        public WorkflowActivityIdentifier(Identifier<Workflow> parentId, string name) : base(parentId, name)
        {
        }

        /// <summary>
        /// The name scope is whatever GetAllStorageObjects yields for WorkflowActivity within the
        /// parent workflow.
        /// </summary>
        protected override IEnumerable<WorkflowActivity> GetObjectsInSameScope(Workflow parent)
        {
            return parent.GetAllStorageObjects<WorkflowActivity>();
        }

        [FromStorage]
        public static new WorkflowActivityIdentifier FromString(string text)
        {
            // The type list gives the parent levels in order, module then workflow, ahead of the
            // activity's own name.
            return Identifier.FromString<WorkflowActivityIdentifier>(text, typeof(ModuleIdentifier), typeof(WorkflowIdentifier));
        }
    }
    #endregion
}
