/*
 * Column headed "Code" that shows each row's Code string. It also declares the tooltip text for a
 * documentation link.
 */
namespace Zenranix.Modeler.ObleVio.StaticAssist.StaticCodeAnalysis.View.Controls.Recommendations {
    internal class RecommendationsCodeTreeColumn : RecommendationsBaseTreeColumn {
        protected override string GetPropertyValue(RecommendationsTreeItemModel model) => model.Code;
        public override string HeaderText => "Code";

        private const string LINK_TOOLTIP = "Go to documentation";
    }
}
