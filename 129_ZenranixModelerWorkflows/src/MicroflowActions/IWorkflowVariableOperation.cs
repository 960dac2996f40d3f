/*
 * Contract for operations that expose a settable workflow variable name.
 */
namespace Zenranix.Modeler.Workflows.MicroflowActions
{
    public interface IWorkflowVariableOperation
    {
        string WorkflowVariable { get; set; }
    }
}
