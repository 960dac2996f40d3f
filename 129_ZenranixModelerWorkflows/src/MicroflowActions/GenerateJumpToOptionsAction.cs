/*
 * Models a microflow-only action that takes a workflow variable and declares an output variable
 * typed as workflow jump-to details. Check runs the base checks, then requires the workflow
 * variable and a type usable as a workflow. Variables returns a one-element array holding a
 * pointer to WorkflowVariable, so rename handling sees that property whatever its value.
 * VariableName forwards to OutputVariableName for the variable-source interface.
 */
using System.Collections.Generic;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Microflows;
using Zenranix.Modeler.Microflows.Actions;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Undo;
using Zenranix.Modeler.Utility;

using Zenranix.Modeler.Workflows.Model;

namespace Zenranix.Modeler.Workflows.MicroflowActions
{
    #region Generated Code

    [ModelClass("Microflows","GenerateJumpToOptionsAction", SdkName = "Microflows$GenerateJumpToOptionsAction")]
    [UIName("Generate jump-to options")]
    [AllowedFlows(AllowedIn.Microflows)]
    public sealed class GenerateJumpToOptionsAction : MicroflowAction, IUseVariables, IUseVariableBase, IVariableSource
    {
        #region Generated meta code

        public const string DEFAULT_WORKFLOW_VARIABLE = "";

        public const string DEFAULT_OUTPUT_VARIABLE_NAME = "";

        private readonly UndoAware<string> _workflowVariable;

        private readonly UndoAware<string> _outputVariableName;

        #endregion // Generated meta code

        public override void Check(IProblems problems)
        {
            // Base checks run first. An empty name then reports the required error and skips the
            // type test, so at most one workflow error is added here.
            base.Check(problems);
            if (string.IsNullOrEmpty(WorkflowVariable))
            {
                problems.AddError(ProblemDescriptions.CE1825__WORKFLOW_PROPERTY_REQUIRED).At(this);
            }
            else if (!GetVariableType(WorkflowVariable).CanBeUsedAs(this, WorkflowDataTypes.Workflow))
            {
                problems.AddError(ProblemDescriptions.CE1847__WRONG_WORKFLOW_TYPE(WorkflowDataTypes.Workflow.ToString())).At(this);
            }
        }

        /// <summary>
        /// A new array is built on each read, and the pointer is included even when
        /// WorkflowVariable is empty.
        /// </summary>
        public IEnumerable<Pointer<string>> Variables => new Pointer<string>[1]
        {
            PointerUtil.New(() => WorkflowVariable, v => WorkflowVariable = v)
        };

        public string VariableName
        {
            get => OutputVariableName;
            set => OutputVariableName = value;
        }

        /// <summary>
        /// The output type is fixed and not derived from the input variable.
        /// </summary>
        public DataType VariableDataType => WorkflowDataTypes.WorkflowJumpToDetails;

        public GenerateJumpToOptionsAction(ActionActivity container) : base(container)
        {
            _workflowVariable = new UndoAware<string>(this, DEFAULT_WORKFLOW_VARIABLE, false);
            _outputVariableName = new UndoAware<string>(this, DEFAULT_OUTPUT_VARIABLE_NAME, false);
        }

        [ModelProperty("WorkflowVariable", RetentionType.Aggregated, SdkName = "workflowVariable")]
        public string WorkflowVariable
        {
            get => _workflowVariable.Value;
            set => _workflowVariable.Value = value;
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
            return "generate-jump-to-options";
        }
    }

    #endregion
}
