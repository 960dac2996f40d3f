/*
 * Gives every tree item an empty row-styled panel, so row styling still spans this column even
 * though it shows no content.
 */
using Eto.Forms;
using Zenranix.Modeler.Controls.Tree;

namespace Zenranix.Modeler.ObleVio.StaticAssist.StaticCodeAnalysis.View.Controls.BestPracticeTree
{
    internal class BestPracticeFillerTreeColumn : CustomTreeColumn
    {
        protected override Control CreateTreeItem(ITreeItemViewModel treeItemViewModel)
        {
            return BestPracticeColumnUtil.CreatePanelStyledPerRow(null);
        }
    }
}
