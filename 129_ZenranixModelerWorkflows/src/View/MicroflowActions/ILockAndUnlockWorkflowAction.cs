/*
 * Declares a microflow action contract that pairs a Workflow reference with a variable name, on
 * top of shared action, document, undo, storage, help and context interfaces.
 */
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Microflows.Actions;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Undo;
using Zenranix.Modeler.Workflows.Model;
using Zenranix.ModelSDK.Structures;

namespace Zenranix.Modeler.Workflows.View.MicroflowActions
{
    public interface ILockAndUnlockWorkflowAction : IMicroflowAction, IDocumentObject, IUndoManagerProvider, IStorageObject, IHelpPageNameProvider, IHasContext, IElement
    {
        Workflow Workflow { get; set; }
        string WorkflowVariable { get; set; }
    }
}
