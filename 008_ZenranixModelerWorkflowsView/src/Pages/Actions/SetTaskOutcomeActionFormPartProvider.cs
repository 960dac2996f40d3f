/*
 * Registered as a service, this wires the set-task-outcome page action into the page editor with
 * weight 150. It creates the action and supplies SetTaskOutcomeClientActionFromPart, together with
 * the icon manager, as its form. It also registers one "Go to outcome" task under a
 * "userTaskSettings" category.
 */
using Zenranix.Modeler.UIFramework;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Theming;
using Zenranix.Modeler.Workflows.Model;
using Zenranix.Modeler.Workflows.Pages.Actions;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Common.Tasks;
using Zenranix.Modeler.WebUI.Forms.Actions;
using Zenranix.Modeler.WebUI.Gui.Forms.Actions;
using System.Windows.Forms;

namespace Zenranix.Modeler.Workflows.View.Pages.Actions
{
    [Service]
    public class SetTaskOutcomeActionFormPartProvider : ActionFormPartProvider<SetTaskOutcomeClientAction>
    {
        private readonly IIconManager iconManager;

        public SetTaskOutcomeActionFormPartProvider(IIconManager iconManager)
        {
            this.iconManager = iconManager;
        }

        public override int Weight { get { return 150; } }

        protected override SetTaskOutcomeClientAction CreateAction(IActionContainer container)
        {
            return new SetTaskOutcomeClientAction(container);
        }

        protected override IClientActionFormPart CreateFormPart(SetTaskOutcomeClientAction action)
        {
            return new SetTaskOutcomeClientActionFromPart(action, iconManager);
        }

        protected override void RegisterTasks(TaskRegistry registry, SetTaskOutcomeClientAction action, bool omitActionName)
        {
            registry.RegisterCategory("userTaskSettings", 10);

            // The caption adds the outcome's Value when one is set, e.g. "Go to outcome
            // (Approve)". The task is enabled only while Outcome is not null, which is the
            // condition the handler's use of action.Outcome depends on.
            registry.RegisterAction("Go to outcome" + (action.Outcome == null ? "" : " (" + action.Outcome.Value + ")"), () =>
                    {
                        // Opens the workflow that owns the outcome, with focus on the outcome
                        // itself.
                        var f = new FocusInfo(action.Outcome);
                        DocumentUtil.Edit(action.Outcome.GetWorkflow(), f);
                    }
                    , "userTaskSettings",
                    Result.Conditional(action.Outcome != null, "No valid outcome is selected"),
                    image: iconManager.GetLegacyIcon(typeof(SingleUserTaskActivity), IconSize.Small),
                    shortcutKeys: Keys.None);
        }
    }
}
