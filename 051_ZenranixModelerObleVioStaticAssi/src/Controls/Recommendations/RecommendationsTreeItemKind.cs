/*
 * Tells group header rows apart from rows for individual recommendations.
 */
namespace Zenranix.Modeler.ObleVio.StaticAssist.StaticCodeAnalysis.View.Controls.Recommendations
{
    public enum RecommendationsTreeItemKind
    {
        GroupRow,
        RecommendationRow
    }
}
