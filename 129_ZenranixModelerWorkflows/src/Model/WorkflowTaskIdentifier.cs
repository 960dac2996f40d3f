/*
 * Names a workflow task inside its parent workflow. Its uniqueness scope is every WorkflowTask
 * storage object of that workflow, and FromString parses stored text into this type, passing the
 * module and workflow identifier types for the parent parts.
 */
using System.Collections.Generic;
using System.Linq;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Storage;

namespace Zenranix.Modeler.Workflows.Model
{
    public class WorkflowTaskIdentifier : IdentifierWithParent<WorkflowTaskIdentifier, WorkflowTask, Workflow>
    {
        public WorkflowTaskIdentifier(Identifier<Workflow> parentId, string name)
            : base(parentId, name)
        {
        }

        protected override IEnumerable<WorkflowTask> GetObjectsInSameScope(Workflow parent)
        {
            return parent.GetAllStorageObjects<WorkflowTask>();
        }

        [FromStorage]
        public static new WorkflowTaskIdentifier FromString(string text)
        {
            return Identifier.FromString<WorkflowTaskIdentifier>(text, typeof(ModuleIdentifier), typeof(WorkflowIdentifier));
        }
    }
}
