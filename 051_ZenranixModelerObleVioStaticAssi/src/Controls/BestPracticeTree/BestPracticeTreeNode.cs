/*
 * A tree node that carries a `BestPracticeTreeItemModel`, takes its text from the model's label
 * when it is built, and starts expanded.
 */
namespace Zenranix.Modeler.ObleVio.StaticAssist.StaticCodeAnalysis.View.Controls.BestPracticeTree
{
    using Zenranix.Modeler.Controls.Tree;
    using Zenranix.Modeler.Utility.Trees;

    public class BestPracticeTreeNode : Zenranix.Modeler.Utility.Trees.Node<BestPracticeTreeItemModel>
    {
        public BestPracticeTreeNode(BestPracticeTreeItemModel model)
            : base(model, model.Label, null)
        {
            this.InitiallyExpanded = true;
        }
    }
}
