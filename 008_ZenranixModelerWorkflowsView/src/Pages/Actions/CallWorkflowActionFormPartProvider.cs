/*
 * Contributes the editing tasks for a call-workflow client action in the action form. It creates
 * the action and its form part on request, then registers two tasks in a shared "workflowSettings"
 * category: one opens the chosen workflow and one picks a different workflow. The icon manager
 * passed to the constructor only supplies the workflow icon for the first task.
 */
using System.Windows.Forms;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Common.Tasks;
using Zenranix.Modeler.Theming;
using Zenranix.Modeler.Undo;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.WebUI.Forms.Actions;
using Zenranix.Modeler.WebUI.Gui.Forms.Actions;
using Zenranix.Modeler.Workflows.Model;
using Zenranix.Modeler.Workflows.Pages.Actions;

namespace Zenranix.Modeler.Workflows.View.Pages.Actions
{
    [Service]
    public class CallWorkflowActionFormPartProvider : ActionFormPartProvider<CallWorkflowClientAction>
    {
        private readonly IIconManager iconManager;

        public CallWorkflowActionFormPartProvider(IIconManager iconManager)
        {
            this.iconManager = iconManager;
        }

        public override int Weight => 120;

        protected override CallWorkflowClientAction CreateAction(IActionContainer container)
        {
            return new CallWorkflowClientAction(container);
        }

        protected override IClientActionFormPart CreateFormPart(CallWorkflowClientAction action)
        {
            return new CallWorkflowClientActionFormPart(action);
        }

        protected override void RegisterTasks(TaskRegistry registry, CallWorkflowClientAction action, bool omitActionName)
        {
            registry.RegisterCategory("workflowSettings", 10);
            // The caption carries the current workflow name, e.g. "Go to workflow (Orders)". The
            // task is only enabled while a workflow is set; otherwise it reports "No valid
            // workflow selected".
            registry.RegisterAction("Go to workflow" + (action.Workflow == null ? "" : " (" + action.Workflow.Name + ")"), () => { action.Workflow.Edit(); },
                "workflowSettings", Result.Conditional(action.Workflow != null, "No valid workflow selected"), iconManager.GetLegacyIcon(typeof(Model.Workflow)));

            registry.RegisterAction("Select workflow…", () =>
            {
                var selectorResult = CommonSelectors.SelectDocument(action, action.Workflow);
                // Cancelling the selector leaves the action untouched and records no undo step.
                if (!selectorResult.HasValue)
                {
                    return;
                }
                UndoManager.Do(action, "select workflow", () => { action.Workflow = selectorResult.Value; });
            }, "workflowSettings");
        }
    }
}
