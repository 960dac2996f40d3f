/*
 * Dialog form for a workflow call action. It lets the user pick the target workflow, offers a
 * context-object variable only when that workflow has a parameter entity, and collects the output
 * variable name. The output part is built once in the constructor and is the part checked when OK
 * is pressed.
 */
using System.Linq;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Microflows;
using Zenranix.Modeler.Microflows.Actions;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.UIFramework;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Workflows.MicroflowActions;
using Zenranix.Modeler.Workflows.Model;

namespace Zenranix.Modeler.Workflows.View.MicroflowActions
{
    public class WorkflowCallActionForm : MicroflowActionForm<WorkflowCallAction>
    {
        readonly OutputVariableFormPart outputVariableFormPart;

        public WorkflowCallActionForm(WorkflowCallAction action) : base(action)
        {
            // The pointer reads and writes action.OutputVariableName directly, so edits in the
            // output part change the action.
            this.outputVariableFormPart = new OutputVariableFormPart(action.GetMicroflow(), PointerUtil.New(() => action.OutputVariableName, v => action.OutputVariableName = v), null, "Variable");
        }

        protected override void CollectActionControls(IGroup form)
        {
            var workflowCallActionGroupControl = form.AddGroupBox("Action");

            workflowCallActionGroupControl.AddSelector<Workflow>("Workflow", workflow => CommonSelectors.SelectDocument(Element, Element.Workflow, true, null, null, ModuleCategory.All)).Get(() => Element.Workflow).Set(v => Element.Workflow = v);

            var expectedEntity = Element.Workflow?.ParameterEntity.ValueOrDefault();
            // Without a selected workflow, or when its parameter entity is null, the
            // context-object control is left out.
            if (expectedEntity == null) return;

            // Only scope variables whose data type can be used as an object of the parameter
            // entity are offered.
            var possibleVariableNames = Element.ScopeVariables.Where(v => v.DataType.CanBeUsedAs(Element, DataType.Object(expectedEntity)));
            var inputVariableFormPart = new InputVariableFormPart(Element.ScopeVariables, possibleVariableNames, PointerUtil.New(() => Element.WorkflowContextVariable, v => Element.WorkflowContextVariable = v));
            inputVariableFormPart.CollectControls(workflowCallActionGroupControl, "Context object");
        }

        protected override void CollectOutputControls(IGroup outputGroup)
        {
            outputVariableFormPart.CollectControls(outputGroup);
        }

        public override bool OnOKPressed()
        {
            // Accepts only when ShowErrorDialog returns false for the output part's check result.
            return !ResultUtil.ShowErrorDialog(outputVariableFormPart.OnOKPressed());
        }
    }
}
