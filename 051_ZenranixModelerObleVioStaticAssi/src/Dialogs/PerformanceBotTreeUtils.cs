/*
 * Sets IsEnabled on a node, then recursively on each child, parent before children. Leaf nodes end
 * the recursion.
 */
namespace Zenranix.Modeler.ObleVio.StaticAssist.StaticCodeAnalysis.View.Dialogs {
    internal static class PerformanceBotTreeUtils {
        public static void SelectOrClearAll<T>(Zenranix.Modeler.Controls.Tree.INode<T> node, bool enabled) where T : class, Interfaces.IStaticCodeAnalysisTreeItemModelWithEnable {
            node.Object.IsEnabled = enabled;

            if (!node.HasChildren()) return;
            foreach (var childNode in node.GetChildNodes())
                SelectOrClearAll(childNode, enabled);
        }
    }
}
