/*
 * Form part for the set-task-outcome page action. It shows an outcome picker bound to
 * action.Outcome, followed by the same close-page and commit yes/no options as the call-workflow
 * form part. Both options are given a default of true.
 */
using Zenranix.Modeler.UIFramework;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Workflows.Model;
using Zenranix.Modeler.Workflows.Pages.Actions;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.WebUI.Forms.Actions;

namespace Zenranix.Modeler.Workflows.View.Pages.Actions
{
    class SetTaskOutcomeClientActionFromPart : IClientActionFormPart
    {
        private readonly SetTaskOutcomeClientAction action;
        private readonly IIconManager iconManager;

        public SetTaskOutcomeClientActionFromPart(SetTaskOutcomeClientAction action, IIconManager iconManager)
        {
            this.action = action;
            this.iconManager = iconManager;
        }

        public void CollectControls(IGroup grp)
        {
            // Null is passed as the context task, whereas the microflow form passes the context
            // task resolved from its action.
            WorkflowFormUtils.CollectSelectOutcomeControls(grp, PointerUtil.New(() => action.Outcome, o => action.Outcome = o), null, action, iconManager);
            grp.AddRadioButtonsBool("Close page", "Yes", "No").Get(() => action.ClosePage).Set(v => action.ClosePage = v).DefaultValue(true);
            grp.AddRadioButtonsBool("Commit", "Yes", "No").Get(() => action.Commit).Set(v => action.Commit = v).DefaultValue(true);
        }
    }
}
