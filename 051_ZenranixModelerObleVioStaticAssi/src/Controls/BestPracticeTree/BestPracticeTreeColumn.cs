/*
 * A tree column headed "Best Practice" whose cells each show a label wrapped in a per-row styled
 * panel inside a selectable panel.
 */
namespace Zenranix.Modeler.ObleVio.StaticAssist.StaticCodeAnalysis.View.Controls.BestPracticeTree
{
    using Eto.Forms;
    using Zenranix.Modeler.Controls.Tree;

    internal partial class BestPracticeTreeColumn : CustomTreeColumn
    {
        protected override Control CreateTreeItem(ITreeItemViewModel treeItemViewModel)
        {
            return new SelectableTreeColumnPanel { Content = BestPracticeColumnUtil.CreatePanelStyledPerRow(this.CreateLabel()) };
        }

        public override string HeaderText => "Best Practice";
    }
}
