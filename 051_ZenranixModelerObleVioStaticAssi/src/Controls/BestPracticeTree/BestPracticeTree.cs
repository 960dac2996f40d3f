/*
 * Sets up the best-practice tree with a bordered-cell style and three fixed-width columns: code,
 * BestPracticeTreeColumn and the enabled checkbox.
 */
using System.Collections.Generic;
using Zenranix.Common;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Controls.Tree;

namespace Zenranix.Modeler.ObleVio.StaticAssist.StaticCodeAnalysis.View.Controls.BestPracticeTree
{
    internal class BestPracticeTree : Tree<BestPracticeTreeItemModel>
    {
        public BestPracticeTree(TreeViewModel<BestPracticeTreeItemModel> viewModel) : base(viewModel)
        {
            TreeControl.Style = "ObleVioStaticAssistTreeStyleWithCellBorder";
        }
        
        /// <summary>
        /// Columns are yielded in display order with absolute widths of 110, 450 and 35, which is
        /// 595 units in all; the narrow last column holds only the checkbox.
        /// </summary>
        protected override IEnumerable<ITreeColumn> GetColumns()
        {
            yield return new BestPracticeCodeTreeColumn
            {
                Width = TreeColumnWidth.Absolute(110)
            };
            yield return new BestPracticeTreeColumn
            {
                Width = TreeColumnWidth.Absolute(450)
            };
            yield return new BestPracticeIsEnabledTreeColumn
            {
                Width = TreeColumnWidth.Absolute(35)
            };
        }
    }
}
