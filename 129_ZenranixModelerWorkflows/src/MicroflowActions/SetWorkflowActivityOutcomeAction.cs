/*
 * Microflow action that points at a workflow activity through a variable name and may pick one of
 * that activity's outcomes by identifier. Both settings are storage-retained model properties, and
 * their values live in undo-aware holders owned by the action. The chosen outcome is reported
 * through CollectUsages.
 */
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Microflows;
using Zenranix.Modeler.Microflows.Actions;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Workflows.Model;

namespace Zenranix.Modeler.Workflows.MicroflowActions
{
    [ModelClass("Microflows", "SetWorkflowActivityOutcomeAction", SdkName = "Microflows$SetWorkflowActivityOutcomeAction")]
    public sealed class SetWorkflowActivityOutcomeAction : MicroflowAction, IHasUsages
    {
        #region Defaults
        public const string DEFAULT_WORKFLOW_ACTIVITY_VARIABLE = "";
        #endregion

        private readonly UndoAware<string> _workflowActivityVariable;
        /// <summary>
        /// Holds an identifier rather than the outcome object itself. It starts as null and may
        /// stay null, since the Outcome property is marked optional.
        /// </summary>
        private readonly UndoAware<WorkflowActivityOutcomeIdentifier> _outcomeId;

        public override string GetCaption()
        {
            return "Set activity outcome";
        }

        public SetWorkflowActivityOutcomeAction(ActionActivity container) : base(container)
        {
            _workflowActivityVariable = new UndoAware<string>(this, DEFAULT_WORKFLOW_ACTIVITY_VARIABLE);
            _outcomeId = new UndoAware<WorkflowActivityOutcomeIdentifier>(this, null);
        }

        [ModelProperty("WorkflowActivityVariable", RetentionType.Storage, SdkName = "workflowActivityVariable")]
        public string WorkflowActivityVariable
        {
            get => _workflowActivityVariable.Value;
            set => _workflowActivityVariable.Value = value;
        }

        [ModelProperty("Outcome", RetentionType.Storage, SdkName = "outcome", Optional = true)]
        public WorkflowActivityOutcomeIdentifier OutcomeId
        {
            get => _outcomeId.Value;
            set => _outcomeId.Value = value;
        }

        public void CollectUsages(AddUsageCallback addUsage)
        {
            // Passes the current identifier, even when it is null, with the property name as its
            // label.
            addUsage(this, OutcomeId, nameof(OutcomeId));
        }
    }
}
