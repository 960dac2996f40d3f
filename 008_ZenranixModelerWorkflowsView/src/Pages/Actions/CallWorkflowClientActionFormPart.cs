/*
 * Form part for the page action that calls a workflow. It offers a document selector for the
 * target workflow and two yes/no choices, close page and commit. Each control is bound directly to
 * the matching property of the action through getter and setter lambdas.
 */
using Zenranix.Modeler.UIFramework;
using Zenranix.Modeler.Workflows.Model;
using Zenranix.Modeler.Workflows.Pages.Actions;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.WebUI.Forms.Actions;

namespace Zenranix.Modeler.Workflows.View.Pages.Actions
{
    internal class CallWorkflowClientActionFormPart : IClientActionFormPart
    {
        private readonly CallWorkflowClientAction action;

        public CallWorkflowClientActionFormPart(CallWorkflowClientAction action)
        {
            this.action = action;
        }

        public void CollectControls(IGroup grp)
        {
            grp.AddSelector<Workflow>("Workflow", workflow => CommonSelectors.SelectDocument(action, action.Workflow, true))
                .Get(() => action.Workflow)
                .Set(v => action.Workflow = v);
            // Both yes/no options are given a default of true.
            grp.AddRadioButtonsBool("Close page", "Yes", "No").Get(() => action.ClosePage).Set(v => action.ClosePage = v).DefaultValue(true);
            grp.AddRadioButtonsBool("Commit", "Yes", "No").Get(() => action.Commit).Set(v => action.Commit = v).DefaultValue(true);
        }
    }
}
