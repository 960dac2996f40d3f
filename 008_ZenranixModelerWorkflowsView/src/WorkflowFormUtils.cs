using System.Collections.Generic;
using System.Linq;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Controls.Tree;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.Trees;
using Node = Zenranix.Modeler.Utility.Trees.Node;
using Zenranix.Modeler.Workflows.Model;

namespace Zenranix.Modeler.Workflows.View
{
    public static class WorkflowFormUtils
    {
        /// <summary>
        /// Builds a three-level picker tree: module, then its non-excluded workflows, then their
        /// user tasks that have at least one outcome. Tasks without outcomes never appear, so a
        /// workflow node can end up with no children.
        /// </summary>
        private static IReadOnlyList<Node> GetWorkflowActivityTree(IProject project, IIconManager iconManager)
        {
            return project.GetModuleNodes(ModuleCategory.Documents, delegate (IModule currentModule)
            {
                Node node = new Node(currentModule, currentModule.Name, iconManager.GetLegacyIcon(currentModule), excludeIsCurrent: false, selectable: true, null, excluded: false, iconManager.GetIcon(currentModule), null);
                node.AddRange(currentModule.GetAllStorageObjects<Workflow>().Where((Workflow w) => !w.Excluded).Select(delegate (Workflow flow)
                {
                    Node node2 = new Node(flow, flow.Name, iconManager.GetLegacyIcon(flow), excludeIsCurrent: false, selectable: true, null, excluded: false, iconManager.GetIcon(flow), null);
                    node2.AddRange(flow.GetAllStorageObjects<UserTask>().Where((UserTask t) => t.Outcomes.Any()).Select(delegate (UserTask activity)
                    {
                        // A null caption becomes an empty label rather than a null node text.
                        Node result = new Node(activity, activity.Caption ?? "", iconManager.GetLegacyIcon(activity), excludeIsCurrent: false, selectable: true, null, excluded: false, iconManager.GetIcon(activity), null);
                        return result;
                    }));
                    return node2;
                }));
                return node;
            });
        }
    }
}
