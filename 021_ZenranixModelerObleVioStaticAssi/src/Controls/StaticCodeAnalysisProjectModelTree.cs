/*
 * Builds the project model tree view: the base Tree takes its items from the given view model, and
 * this subclass styles the tree control by name and supplies one custom column that draws every
 * row.
 */
using Eto.Forms;

using Zenranix.Modeler.Controls.Tree;

namespace Zenranix.Modeler.ObleVio.StaticAssist.StaticCodeAnalysis.View.Controls
{
    internal class StaticCodeAnalysisProjectModelTree : Tree<StaticCodeAnalysisProjectModelTreeItemModel>
    {
        public StaticCodeAnalysisProjectModelTree(TreeViewModel<StaticCodeAnalysisProjectModelTreeItemModel> viewModel)
            : base(viewModel)
        {
            TreeControl.Style = "ObleVioStaticAssistTreeStyle";
        }

        protected override System.Collections.Generic.IEnumerable<ITreeColumn> GetColumns()
        {
            yield return new StaticCodeAnalysisProjectModelTreeColumn();
        }
    }
}
