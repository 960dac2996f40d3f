/*
 * Column with empty header text and an empty value. Its cell content comes entirely from the base
 * column.
 */
namespace Zenranix.Modeler.ObleVio.StaticAssist.StaticCodeAnalysis.View.Controls.Recommendations {
    internal class RecommendationsIconTreeColumn : RecommendationsBaseTreeColumn {
        protected override string GetPropertyValue(RecommendationsTreeItemModel model) => string.Empty;

        public override string HeaderText => string.Empty;
    }
}
