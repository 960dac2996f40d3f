/*
 * Names a workflow document by its parent module identifier and a name, with Workflow as the
 * target document type.
 */
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler;


namespace Zenranix.Modeler.Workflows.Model
{
    public class WorkflowIdentifier : NamedDocumentIdentifier<WorkflowIdentifier, Workflow>
    {
        public WorkflowIdentifier(ModuleIdentifier parentId, string name) : base(parentId, name)
        {
        }
    }
}
