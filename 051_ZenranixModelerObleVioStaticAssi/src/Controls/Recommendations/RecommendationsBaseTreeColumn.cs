/*
 * Base for the recommendation tree columns. Each subclass supplies a string from the row model
 * through GetPropertyValue. Every cell wraps CreateContent in a selectable panel with one-pixel
 * padding.
 */
using Eto.Drawing;
using Eto.Forms;
using Zenranix.Modeler.Controls.Tree;

namespace Zenranix.Modeler.ObleVio.StaticAssist.StaticCodeAnalysis.View.Controls.Recommendations {
    internal abstract partial class RecommendationsBaseTreeColumn : CustomTreeColumn {
        protected abstract string GetPropertyValue(RecommendationsTreeItemModel model);

        protected override Control CreateTreeItem(ITreeItemViewModel treeItemViewModel) {
            var panel = new SelectableTreeColumnPanel { Content = CreateContent(), Padding = new Padding(1) };
            return panel;
        }
    }
}
