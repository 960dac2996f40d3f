/*
 * Models a microflow-only action that reads a workflow jump-to details variable and declares an
 * output variable. Variables exposes the input variable as a rename pointer only when it is set.
 * Check runs the base checks, then requires the input and a type usable as jump-to details.
 * VariableName maps onto OutputVariableName, so the output name read and written through the
 * variable-source interface is the stored property. DetermineStateHandling tells the stateful
 * microflow context which associations this action walks when the input is stateful.
 */
using System.Collections.Generic;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Microflows;
using Zenranix.Modeler.Microflows.Actions;
using Zenranix.Modeler.Microflows.Expressions;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Undo;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.WebUI.MicroflowAnalysis;
using Zenranix.Modeler.WebUI.MicroflowAnalyzer;

using Zenranix.Modeler.Workflows.Model;

namespace Zenranix.Modeler.Workflows.MicroflowActions
{
    #region Generated Code

    [ModelClass("Microflows","ApplyJumpToOptionAction", SdkName = "Microflows$ApplyJumpToOptionAction")]
    [UIName("Apply jump-to option")]
    [AllowedFlows(AllowedIn.Microflows)]
    public sealed class ApplyJumpToOptionAction : MicroflowAction, IUseVariables, IUseVariableBase, IVariableSource, IMicroflowStateHandling
    {
        #region Generated meta code

        public const string DEFAULT_WORKFLOW_JUMP_TO_DETAILS_VARIABLE = "";

        public const string DEFAULT_OUTPUT_VARIABLE_NAME = "";

        private readonly UndoAware<string> _workflowJumpToDetailsVariable;

        private readonly UndoAware<string> _outputVariableName;

        #endregion // Generated meta code

        /// <summary>
        /// Lazily yields at most one pointer; an empty name yields nothing, so an unset input takes
        /// no part in renaming.
        /// </summary>
        public IEnumerable<Pointer<string>> Variables
        {
            get
            {
                if (!string.IsNullOrEmpty(WorkflowJumpToDetailsVariable))
                {
                    yield return PointerUtil.New(() => WorkflowJumpToDetailsVariable, v => WorkflowJumpToDetailsVariable = v);
                }
            }
        }

        public override void Check(IProblems problems)
        {
            // Base checks run first, so their problems come before the variable errors.
            base.Check(problems);
            if (string.IsNullOrEmpty(WorkflowJumpToDetailsVariable))
            {
                problems.AddError(ProblemDescriptions.CE1862__WORKFLOW_JUMP_TO_DETAILS_IS_REQUIRED).At(this);
            }
            else if (!GetVariableType(WorkflowJumpToDetailsVariable).CanBeUsedAs(this, WorkflowDataTypes.WorkflowJumpToDetails))
            {
                problems.AddError(ProblemDescriptions.CE1861__WRONG_WORKFLOW_JUMP_TO_DETAILS_TYPE(WorkflowDataTypes.WorkflowJumpToDetails.ToString())).At(this);
            }
        }

        public string VariableName
        {
            get => OutputVariableName;
            set => OutputVariableName = value;
        }

        /// <summary>
        /// The declared output type is the workflow data type, fixed and not derived from the input
        /// variable.
        /// </summary>
        public DataType VariableDataType => WorkflowDataTypes.Workflow;

        public void DetermineStateHandling(StatefulMicroflowContext context)
        {
            // If the input variable is not stateful, nothing is marked.
            if (context.IsStateful(WorkflowJumpToDetailsVariable))
            {
                // Marks three associations as followed: from jump-to details to its current
                // activities, and from a current activity to its activity details and to its
                // jump-to target.
                context.MarkFollowed(new DirectedAssociation(WorkflowModuleIdentifiers.WorkflowJumpToDetails, WorkflowModuleIdentifiers.WorkflowJumpToDetailsCurrentActivities));
                context.MarkFollowed(new DirectedAssociation(WorkflowModuleIdentifiers.WorkflowCurrentActivity, WorkflowModuleIdentifiers.WorkflowCurrentActivityActivityDetails));
                context.MarkFollowed(new DirectedAssociation(WorkflowModuleIdentifiers.WorkflowCurrentActivity, WorkflowModuleIdentifiers.WorkflowCurrentActivityJumpToTarget));
            }
        }

        public ApplyJumpToOptionAction(ActionActivity container) : base(container)
        {
            _workflowJumpToDetailsVariable = new UndoAware<string>(this, DEFAULT_WORKFLOW_JUMP_TO_DETAILS_VARIABLE, false);
            _outputVariableName = new UndoAware<string>(this, DEFAULT_OUTPUT_VARIABLE_NAME, false);
        }

        [ModelProperty("WorkflowJumpToDetailsVariable", RetentionType.Aggregated, SdkName = "workflowJumpToDetailsVariable")]
        public string WorkflowJumpToDetailsVariable
        {
            get => _workflowJumpToDetailsVariable.Value;
            set => _workflowJumpToDetailsVariable.Value = value;
        }

        [ModelProperty("OutputVariableName", RetentionType.Aggregated, SdkName = "outputVariableName")]
        public string OutputVariableName
        {
            get => _outputVariableName.Value;
            set => _outputVariableName.Value = value;
        }

        public override string GetHelpPageName()
        {
            // Name of the help page opened for this action.
            return "apply-jump-to-option";
        }
    }

    #endregion
}
