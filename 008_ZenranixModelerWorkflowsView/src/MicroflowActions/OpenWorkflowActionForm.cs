/*
 * Builds the edit form for a microflow action that takes a workflow object. The constructor keeps
 * the scope variables whose type can be used as a workflow. It binds a form part to the action's
 * WorkflowVariable through a read/write pointer, and CollectActionControls later draws that part.
 */
using System.Linq;
using Zenranix.Modeler.Microflows;
using Zenranix.Modeler.Microflows.Actions;
using Zenranix.Modeler.UIFramework;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Workflows.MicroflowActions;
using Zenranix.Modeler.Common;

namespace Zenranix.Modeler.Workflows.View.MicroflowActions
{
    public class OpenWorkflowActionForm : MicroflowActionForm<OpenWorkflowAction>
    {
        private readonly InputVariableFormPart inputVariableFormPart;

        public OpenWorkflowActionForm(OpenWorkflowAction action) : base(action)
        {
            // Filtered candidates and the full ScopeVariables list are both handed to the form
            // part.
            var variableCandidates = action.ScopeVariables.Where(v => v.DataType.CanBeUsedAs(action, WorkflowDataTypes.Workflow));
            this.inputVariableFormPart = new InputVariableFormPart(action.ScopeVariables, variableCandidates, PointerUtil.New(() => action.WorkflowVariable, v => action.WorkflowVariable = v));
        }

        protected override void CollectActionControls(IGroup form)
        {
            this.inputVariableFormPart.CollectControls(form, "Workflow object");
        }
    }
}
