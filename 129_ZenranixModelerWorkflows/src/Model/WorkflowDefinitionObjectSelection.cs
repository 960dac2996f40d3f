/*
 * Selects a workflow definition through the name of a variable that holds it, not through a fixed
 * reference. The name starts as the default constant. It has no null guard and no usage reporting
 * here, so any string can be stored.
 */
using Zenranix.Modeler;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Undo;
using Zenranix.Modeler.Workflows.Model;
using Zenranix.Modeler.Utility;


namespace Zenranix.Modeler.Workflows.Model
{
    [ModelClass("Workflows","WorkflowDefinitionObjectSelection", SdkName = "Workflows$WorkflowDefinitionObjectSelection")]
    public sealed class WorkflowDefinitionObjectSelection : WorkflowDefinitionSelection
    {
        public const string DEFAULT_WORKFLOW_DEFINITION_VARIABLE = "";

        private readonly UndoAware<string> _workflowDefinitionVariable;

        public WorkflowDefinitionObjectSelection(IDocumentObject container) : base(container)
        {
            _workflowDefinitionVariable = new UndoAware<string>(this, DEFAULT_WORKFLOW_DEFINITION_VARIABLE, false);
        }

        [ModelProperty("WorkflowDefinitionVariable", RetentionType.Aggregated, SdkName = "workflowDefinitionVariable")]
        public string WorkflowDefinitionVariable
        {
            get => _workflowDefinitionVariable.Value;
            set => _workflowDefinitionVariable.Value = value;
        }
    }
}
