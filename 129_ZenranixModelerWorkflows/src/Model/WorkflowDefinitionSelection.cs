/*
 * Abstract base for selecting a workflow definition; the name selection and the object selection
 * derive from it.
 */
using Zenranix.Modeler;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Workflows.Model;


namespace Zenranix.Modeler.Workflows.Model
{
    [ModelClass("Workflows","WorkflowDefinitionSelection", SdkName = "Workflows$WorkflowDefinitionSelection")]
    public abstract class WorkflowDefinitionSelection : DocumentObject<IDocumentObject>
    {
        protected WorkflowDefinitionSelection(IDocumentObject container) : base(container)
        {
        }
    }
}
