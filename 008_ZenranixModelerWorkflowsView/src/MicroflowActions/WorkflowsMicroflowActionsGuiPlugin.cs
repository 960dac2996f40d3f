/*
 * Adds navigation tasks for workflow microflow actions. Init registers builders with the global
 * task registry for WorkflowCallAction and SetTaskOutcomeAction; each builder adds one action that
 * opens the related workflow, with a small legacy icon and no shortcut key. The constructor only
 * stores the injected registry and icon manager for Init to use.
 */
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Common.Tasks;
using Zenranix.Modeler.Plugins;
using Zenranix.Modeler.Plugins.Gui;
using Zenranix.Modeler.Theming;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Workflows.MicroflowActions;
using Zenranix.Modeler.Workflows.Model;
using System.Windows.Forms;

namespace Zenranix.Modeler.Workflows.View.MicroflowActions
{
    [Service]
    public class WorkflowsMicroflowActionsGuiPlugin : GuiPluginBase
    {
        private readonly GlobalTaskRegistry globalTaskRegistry;
        private readonly IIconManager iconManager;

        public WorkflowsMicroflowActionsGuiPlugin(GlobalTaskRegistry globalTaskRegistry, IIconManager iconManager)
        {
            this.globalTaskRegistry = globalTaskRegistry;
            this.iconManager = iconManager;
        }

        public override void Init()
        {
            globalTaskRegistry.RegisterType<WorkflowCallAction>((action, registry) =>
            {
                var title = "Go to workflow";
                if (action.WorkflowId != null)
                {
                    // Appends the workflow ID in parentheses, so the ID appears in the title only
                    // when one is set.
                    title += string.Format(" ({0})", action.WorkflowId);
                }

                // Result.Conditional ties the action to WorkflowId being set, with the prompt as
                // its message.
                registry.RegisterAction(title,
                    () => DocumentUtil.Edit(action.Workflow), "",
                    Result.Conditional(action.WorkflowId != null, "Please select the workflow"),
                    iconManager.GetLegacyIcon(typeof(Workflow), IconSize.Small),
                    Keys.None);
            });

            globalTaskRegistry.RegisterType<SetTaskOutcomeAction>((action, registry) =>
            {
                // The title gets the outcome's Value in parentheses when an outcome is set; the
                // edit opens that outcome's workflow with a FocusInfo on the outcome itself.
                registry.RegisterAction("Go to outcome" + (action.Outcome == null ? "" : " (" + action.Outcome.Value + ")"),
                    () => DocumentUtil.Edit(action.Outcome.GetWorkflow(), new FocusInfo(action.Outcome, true)), "",
                    Result.Conditional(action.Outcome != null, "No valid outcome is selected"),
                    iconManager.GetLegacyIcon(typeof(SingleUserTaskActivity), IconSize.Small),
                    Keys.None);
            });
        }
    }
}
