/*
 * Column headed "Document" that shows each row model's Document string through the base column's
 * value hook.
 */
namespace Zenranix.Modeler.ObleVio.StaticAssist.StaticCodeAnalysis.View.Controls.Recommendations {
    internal class RecommendationsDocumentTreeColumn : RecommendationsBaseTreeColumn {
        protected override string GetPropertyValue(RecommendationsTreeItemModel model) => model.Document;

        public override string HeaderText => "Document";
    }
}
