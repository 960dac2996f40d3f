/*
 * Property form for a call-workflow activity, adding a workflow selector bound to the element's
 * WorkflowId. SelectWorkflow is internal and static, so the activity's view can open the same
 * picker from its context menu.
 */
using Zenranix.Common;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.UIFramework;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Workflows.Model;

namespace Zenranix.Modeler.Workflows.View.ViewModel
{
    internal class CallWorkflowActivityForm : WorkflowActivityForm<CallWorkflowActivity>
    {
        public CallWorkflowActivityForm([NotNull] CallWorkflowActivity element) : base(element)
        {
        }

        protected override void CollectGeneralControls(IGroup grp)
        {
            // The selector reads its current value from Element.WorkflowId and writes the chosen
            // identifier straight back. The picker callback receives the currently shown workflow.
            grp.AddIdentifierSelector<WorkflowIdentifier, Workflow>(base.Element, "Workflow", (Workflow workflow) => SelectWorkflow(base.Element, workflow))
                .Get(() => base.Element.WorkflowId)
                .Set(delegate (WorkflowIdentifier v)
                {
                    base.Element.WorkflowId = v;
                });
        }

        /// <summary>
        /// Opens a document picker for workflows from modules of every category, with the given
        /// workflow as the current selection.
        /// </summary>
        internal static SelectorResult<Workflow> SelectWorkflow(CallWorkflowActivity activity, Workflow current)
        {
            return CommonSelectors.SelectDocument<Workflow>(activity, current, true, null, null, ModuleCategory.All);
        }
    }
}
