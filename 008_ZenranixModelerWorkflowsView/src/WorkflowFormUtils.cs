using System.Collections.Generic;
using System.Linq;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Controls.Tree;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.UIFramework;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.Trees;
using Node = Zenranix.Modeler.Controls.Tree.Node;
using Zenranix.Modeler.Workflows.Model;

namespace Zenranix.Modeler.Workflows.View
{
    public static class WorkflowFormUtils
    {
        /// <summary>
        /// Adds the "Outcome" selector. With a context task its outcomes come in a combo box;
        /// without one the outcome is picked from the tree of all workflows' user tasks.
        /// </summary>
        public static void CollectSelectOutcomeControls(IGroup grp, Pointer<UserTaskOutcome> outcome, UserTaskActivity contextTask, IDocumentObject context, IIconManager iconManager)
        {
            if (contextTask != null)
            {
                grp.AddComboBox("Outcome", contextTask.Outcomes, o => o.UIName).Get(outcome.Get).Set(outcome.Set);
                return;
            }
            grp.AddSelector<UserTaskOutcome>("Outcome", current => CommonSelectors.Select<UserTaskOutcome>("Select Outcome", GetWorkflowActivityTree(context.GetProject(), iconManager), current, allowNone: false))
                .Get(outcome.Get).Set(outcome.Set);
        }

        /// <summary>
        /// Builds a four-level picker tree: module, then its non-excluded workflows, then their
        /// user tasks that have at least one outcome, then those outcomes. Tasks without outcomes
        /// never appear, so a workflow node can end up with no children.
        /// </summary>
        private static IReadOnlyList<INode> GetWorkflowActivityTree(IProject project, IIconManager iconManager)
        {
            return Trees.GetModuleNodes(project, delegate (IModule currentModule)
            {
                Node node = new Node(currentModule, currentModule.Name, iconManager.GetIcon(currentModule));
                node.AddRange(currentModule.GetAllStorageObjects<Workflow>().Where((Workflow w) => !w.Excluded).Select<Workflow, INode>(delegate (Workflow flow)
                {
                    Node node2 = new Node(flow, flow.Name, iconManager.GetIcon(flow));
                    node2.AddRange(flow.GetAllStorageObjects<UserTaskActivity>().Where((UserTaskActivity t) => t.Outcomes.Any()).Select<UserTaskActivity, INode>(delegate (UserTaskActivity activity)
                    {
                        // A null caption becomes an empty label rather than a null node text.
                        Node result = new Node(activity, activity.Caption ?? "", iconManager.GetIcon(activity));
                        result.AddRange(activity.Outcomes.Select<UserTaskOutcome, INode>(o => new Node(o, o.UIName ?? "", iconManager.GetIcon(o))));
                        return result;
                    }));
                    return node2;
                }));
                return node;
            });
        }
    }
}
