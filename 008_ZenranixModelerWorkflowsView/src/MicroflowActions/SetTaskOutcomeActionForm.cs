/*
 * Builds the edit form for the microflow action that sets a task outcome. The user task variable
 * selector goes into the input group rather than among the action controls. The action controls
 * hold an outcome picker in an "Outcome" group box, bound to the edited element's Outcome. The
 * picker also receives the context task that was resolved when the form was built.
 */
using System.Linq;
using Zenranix.Modeler.Microflows;
using Zenranix.Modeler.Microflows.Actions;
using Zenranix.Modeler.UIFramework;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Workflows.MicroflowActions;
using Zenranix.Modeler.Workflows.Model;
using Zenranix.Modeler.Common;

namespace Zenranix.Modeler.Workflows.View.MicroflowActions
{
    public class SetTaskOutcomeActionForm : MicroflowActionForm<SetTaskOutcomeAction>
    {
        private readonly IIconManager iconManager;
        private readonly InputVariableFormPart inputVariableFormPart;
        private readonly UserTaskActivity contextTask;

        public SetTaskOutcomeActionForm(SetTaskOutcomeAction action, IIconManager iconManager) : base(action)
        {
            this.iconManager = iconManager;
            var variableCandidates = action.ScopeVariables.Where(v => v.DataType.CanBeUsedAs(action, WorkflowDataTypes.UserTask));
            this.inputVariableFormPart = new InputVariableFormPart(action.ScopeVariables, variableCandidates, PointerUtil.New(() => action.WorkflowTaskVariable, v => action.WorkflowTaskVariable = v));
            // Resolved once in the constructor into a readonly field, so the picker works from the
            // context tasks as they were when the form opened.
            this.contextTask = action.ContextTasks.SingleOrDefaultSafe();
        }

        protected override void CollectInputControls(IGroup inputGroup)
        {
            this.inputVariableFormPart.CollectControls(inputGroup, "User task object");
        }

        protected override void CollectActionControls(IGroup form)
        {
            // Element is the action exposed by the base form, so the pointer reads and writes the
            // same object the dialog edits.
            WorkflowFormUtils.CollectSelectOutcomeControls(form.AddGroupBox("Outcome"), PointerUtil.New(() => Element.Outcome, o => Element.Outcome = o), this.contextTask, Element, iconManager);
        }
    }
}
