/*
 * Selects a workflow definition by a direct reference to the workflow, held in WorkflowId. The
 * identifier starts null and can only be replaced by a non-null value. CollectUsages reports it
 * under the Workflow property so references to that workflow are tracked.
 */
using System;
using Zenranix.Modeler;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Undo;
using Zenranix.Modeler.Workflows.Model;
using Zenranix.Modeler.Utility;


namespace Zenranix.Modeler.Workflows.Model
{
    [ModelClass("Workflows","WorkflowDefinitionNameSelection", SdkName = "Workflows$WorkflowDefinitionNameSelection")]
    public sealed class WorkflowDefinitionNameSelection : WorkflowDefinitionSelection, IHasUsages
    {
        private readonly UndoAware<WorkflowIdentifier> _workflowId;

        public WorkflowDefinitionNameSelection(IDocumentObject container) : base(container)
        {
            _workflowId = new UndoAware<WorkflowIdentifier>(this, null);
        }

        [ModelProperty("Workflow", RetentionType.Aggregated, SdkName = "workflow")]
        public WorkflowIdentifier WorkflowId
        {
            get => _workflowId.Value;
            // Assigning null throws ArgumentNullException before the store, so the previous
            // identifier is kept.
            set =>
                _workflowId.Value = value ??
                                    throw new ArgumentNullException(nameof(value));
        }

        public void CollectUsages(AddUsageCallback addUsage)
        {
            addUsage(this, WorkflowId, "Workflow", null, null, true);
        }
    }
}
