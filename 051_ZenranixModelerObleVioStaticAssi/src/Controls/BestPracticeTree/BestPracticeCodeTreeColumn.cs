/*
 * Builds the Code column of the best-practice tree, where each cell is a selectable panel wrapping
 * the row-styled control from CreateControl, under the header text Code.
 */
using Eto.Forms;
using Zenranix.Common;
using Zenranix.Modeler.Controls.Tree;

namespace Zenranix.Modeler.ObleVio.StaticAssist.StaticCodeAnalysis.View.Controls.BestPracticeTree
{
    internal partial class BestPracticeCodeTreeColumn : CustomTreeColumn
    {
        private const string LINK_TOOLTIP =  "Go to documentation";

        protected override Control CreateTreeItem(ITreeItemViewModel treeItemViewModel)
        {
            return new SelectableTreeColumnPanel()
            {
                Content = BestPracticeColumnUtil.CreatePanelStyledPerRow(CreateControl())
            };
        }

        public override string? HeaderText => "Code";
    }
}
