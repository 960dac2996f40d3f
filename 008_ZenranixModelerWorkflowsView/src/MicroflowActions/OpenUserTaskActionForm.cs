/*
 * Builds the edit form for a microflow action that takes a user task object. The constructor
 * narrows the action's scope variables to those whose type can be used as a user task. It binds a
 * form part to the action's UserTaskVariable through a read/write pointer, and
 * CollectActionControls later draws that part.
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
    public class OpenUserTaskActionForm : MicroflowActionForm<OpenUserTaskAction>
    {
        private readonly InputVariableFormPart inputVariableFormPart;

        public OpenUserTaskActionForm(OpenUserTaskAction action) : base(action)
        {
            // Filtered candidates and the full ScopeVariables list are both handed to the form
            // part.
            var variableCandidates = action.ScopeVariables.Where(v => v.DataType.CanBeUsedAs(action, WorkflowDataTypes.UserTask));
            this.inputVariableFormPart = new InputVariableFormPart(action.ScopeVariables, variableCandidates, PointerUtil.New(() => action.UserTaskVariable, v => action.UserTaskVariable = v));
        }

        protected override void CollectActionControls(IGroup form)
        {
            this.inputVariableFormPart.CollectControls(form, "User task object");
        }
    }
}
