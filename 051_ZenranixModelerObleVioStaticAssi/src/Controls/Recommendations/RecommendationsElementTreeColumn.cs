/*
 * Column headed "Element" that shows each row model's Element string through the base column's
 * value hook.
 */
namespace Zenranix.Modeler.ObleVio.StaticAssist.StaticCodeAnalysis.View.Controls.Recommendations {
    internal class RecommendationsElementTreeColumn : RecommendationsBaseTreeColumn {
        protected override string GetPropertyValue(RecommendationsTreeItemModel model) => model.Element;
        public override string HeaderText => "Element";
    }
}
