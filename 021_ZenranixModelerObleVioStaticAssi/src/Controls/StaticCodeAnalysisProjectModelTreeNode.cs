/*
 * Wraps an item model in a tree node, passing the model as the node's object and its Label as the
 * node's text.
 */
using Zenranix.Modeler.Utility.Trees;

namespace Zenranix.Modeler.ObleVio.StaticAssist.StaticCodeAnalysis.View.Controls
{
    internal class StaticCodeAnalysisProjectModelTreeNode : Node<StaticCodeAnalysisProjectModelTreeItemModel>
    {
        public StaticCodeAnalysisProjectModelTreeNode(StaticCodeAnalysisProjectModelTreeItemModel model)
            : base(model, model.Label)
        {
        }
    }
}
