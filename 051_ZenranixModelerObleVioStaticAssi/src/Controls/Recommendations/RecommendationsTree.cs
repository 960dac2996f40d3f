/*
 * Tree grid for recommendation rows, built on the shared Tree control with a cell-bordered style
 * and seven columns.
 */
using System.Collections.Generic;
using Eto.Forms;
using Zenranix.Modeler.Controls.Tree;
using Zenranix.Modeler.ObleVio.StaticAssist.StaticCodeAnalysis.Interfaces;

namespace Zenranix.Modeler.ObleVio.StaticAssist.StaticCodeAnalysis.View.Controls.Recommendations {
    internal class RecommendationsTree : Tree<RecommendationsTreeItemModel> {
        public RecommendationsTree(TreeViewModel<RecommendationsTreeItemModel> viewModel) : base(viewModel) {
            TreeControl.Style = "ObleVioStaticAssistTreeStyleWithCellBorder";
        }

        /// <summary>
        /// Yield order is column order: spacer, icon, code, message, element, document, module. The
        /// first three are marked not resizable. Initial widths sum to 865 pixels:
        /// 10+20+100+345+3×130.
        /// </summary>
        protected override IEnumerable<ITreeColumn> GetColumns() {
            yield return new RecommendationsBlankTreeColumn { Resizable = false, Width = TreeColumnWidth.Absolute(10) };
            yield return new RecommendationsIconTreeColumn { Resizable = false, Width = TreeColumnWidth.Absolute(20) };
            yield return new RecommendationsCodeTreeColumn { Resizable = false, Width = TreeColumnWidth.Absolute(100) };
            yield return new RecommendationsMessageTreeColumn { Width = TreeColumnWidth.Absolute(345) };
            yield return new RecommendationsElementTreeColumn { Width = TreeColumnWidth.Absolute(130) };
            yield return new RecommendationsDocumentTreeColumn { Width = TreeColumnWidth.Absolute(130) };
            yield return new RecommendationsModuleTreeColumn { Width = TreeColumnWidth.Absolute(130) };
        }
    }
}
