/*
 * Column headed "Message" that shows each row's Label. Its cell places a to-read indicator in the
 * left cell of a one-row table, with the inherited content to its right.
 */
using Eto.Forms;

namespace Zenranix.Modeler.ObleVio.StaticAssist.StaticCodeAnalysis.View.Controls.Recommendations {
    internal partial class RecommendationsMessageTreeColumn : RecommendationsBaseTreeColumn {
        protected override string GetPropertyValue(RecommendationsTreeItemModel model) => model.Label;

        public override string HeaderText => "Message";

        protected override Control CreateContent() {
            var isToReadIcon = CreateToReadIcon();
            var content = base.CreateContent();
            return new TableLayout(new TableRow(isToReadIcon, content));
        }
    }
}
