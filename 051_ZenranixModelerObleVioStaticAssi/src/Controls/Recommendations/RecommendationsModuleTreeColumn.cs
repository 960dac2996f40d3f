/*
 * Column headed "Module" that shows each row model's Module string through the base column's value
 * hook.
 */
namespace Zenranix.Modeler.ObleVio.StaticAssist.StaticCodeAnalysis.View.Controls.Recommendations {
    internal class RecommendationsModuleTreeColumn : RecommendationsBaseTreeColumn {
        protected override string GetPropertyValue(RecommendationsTreeItemModel model) => model.Module;

        public override string HeaderText => "Module";
    }
}
