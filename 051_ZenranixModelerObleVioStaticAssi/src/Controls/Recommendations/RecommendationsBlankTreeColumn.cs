/*
 * A narrow spacer column with no header and no value. Its cells hold an empty StackLayout in place
 * of the inherited content.
 */
using Eto.Forms;

namespace Zenranix.Modeler.ObleVio.StaticAssist.StaticCodeAnalysis.View.Controls.Recommendations {
    internal class RecommendationsBlankTreeColumn : RecommendationsBaseTreeColumn {
        protected override string GetPropertyValue(RecommendationsTreeItemModel model) => string.Empty;

        public override string HeaderText => string.Empty;

        protected override Control CreateContent() {
            return new StackLayout();
        }
    }
}
