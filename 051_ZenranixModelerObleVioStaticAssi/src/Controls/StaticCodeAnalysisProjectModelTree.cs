/*
 * Single-column tree for choosing project elements, using the shared Tree control with its own
 * style. StaticCodeAnalysisProjectModelTreeColumn draws each row as a checkbox, an icon and a
 * label.
 */
using System.Collections.Generic;
using Zenranix.Modeler.ObleVio.StaticAssist.StaticCodeAnalysis.Interfaces;

namespace Zenranix.Modeler.ObleVio.StaticAssist.StaticCodeAnalysis.View.Controls {
    internal class StaticCodeAnalysisProjectModelTree : Zenranix.Modeler.Controls.Tree.Tree<StaticCodeAnalysisProjectModelTreeItemModel> {
        public StaticCodeAnalysisProjectModelTree(Zenranix.Modeler.Controls.Tree.TreeViewModel<StaticCodeAnalysisProjectModelTreeItemModel> viewModel) : base(viewModel) {
            TreeControl.Style = "ObleVioStaticAssistTreeStyle";
        }

        protected override IEnumerable<Zenranix.Modeler.Controls.Tree.ITreeColumn> GetColumns() {
            yield return new StaticCodeAnalysisProjectModelTreeColumn();
        }
    }
}
