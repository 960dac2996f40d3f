/*
 * A document object and storage object that returns a Workflow through GetWorkflow.
 */
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Storage;

namespace Zenranix.Modeler.Workflows.Model
{
    public interface IWorkflowElement : IDocumentObject, IStorageObject
    {
        Workflow GetWorkflow();
    }
}
