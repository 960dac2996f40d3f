/*
 * Supplies static-analysis recommendations, either fresh or cached, and optionally limited to the
 * current tab. A separate call returns the raw recommendations without filtering.
 */
namespace Zenranix.Modeler.ObleVio.StaticAssist.StaticCodeAnalysis.View.Controls.Recommendations
{
    using System.Collections.Generic;
    using Zenranix.Modeler.ObleVio.StaticAssist.StaticCodeAnalysis.Interfaces;
    using Zenranix.Modeler.ObleVio.StaticAssist.StaticCodeAnalysis.View.Recommendations;

    public interface IRecommendationsRetriever
    {
        IEnumerable<PerformanceBotRecommendationModel> GetRecommendations(bool limitToCurrentTab);

        IEnumerable<PerformanceBotRecommendationModel> GetRecommendationsFromCache(bool limitToCurrentTab);

        /// <summary>
        /// Returns `PerformanceBotRecommendation` objects rather than the view-level
        /// `PerformanceBotRecommendationModel` that the other two methods return.
        /// </summary>
        IEnumerable<PerformanceBotRecommendation> GetNonFilteredRecommendations();
    }
}
