/*
 * Models a workflow operation that only names the workflow variable to act on. Variables yields a
 * read/write pointer to that name when it is set, so renames reach it. Check reports an unset
 * name, or one whose type, as resolved by the containing action, cannot be used as a workflow. It
 * carries no reason and no expression context.
 */
using System.Collections.Generic;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Microflows;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Undo;
using Zenranix.Modeler.Utility;

using Zenranix.Modeler.Workflows.Model;

namespace Zenranix.Modeler.Workflows.MicroflowActions
{
    #region Generated Code

    [ModelClass("Microflows","ContinueOperation", SdkName = "Microflows$ContinueOperation")]
    [UIName("Continue workflow")]
    public sealed class ContinueOperation : WorkflowOperation, IWorkflowVariableOperation
    {
        #region Generated meta code

        public const string DEFAULT_WORKFLOW_VARIABLE = "";

        private readonly UndoAware<string> _workflowVariable;

        #endregion // Generated meta code

        public override IEnumerable<Pointer<string>> Variables
        {
            get
            {
                // A null or empty name yields nothing.
                if (!string.IsNullOrEmpty(WorkflowVariable))
                {
                    yield return PointerUtil.New(() => WorkflowVariable, v => WorkflowVariable = v);
                }
            }
        }

        public override void Check(IProblems problems)
        {
            if (string.IsNullOrEmpty(WorkflowVariable))
            {
                problems.AddError(ProblemDescriptions.CE1825__WORKFLOW_PROPERTY_REQUIRED).At(this);
            }
            else if (!Container.GetVariableType(WorkflowVariable).CanBeUsedAs(this, WorkflowDataTypes.Workflow))
            {
                problems.AddError(ProblemDescriptions.CE1847__WRONG_WORKFLOW_TYPE(WorkflowDataTypes.Workflow.ToString())).At(this);
            }
        }

        public ContinueOperation(WorkflowOperationAction container) : base(container)
        {
            // Starts empty, so Check reports the required error until a name is set.
            _workflowVariable = new UndoAware<string>(this, DEFAULT_WORKFLOW_VARIABLE, false);
        }

        [ModelProperty("WorkflowVariable", RetentionType.Aggregated, SdkName = "workflowVariable")]
        public string WorkflowVariable
        {
            get => _workflowVariable.Value;
            set => _workflowVariable.Value = value;
        }
    }

    #endregion
}
