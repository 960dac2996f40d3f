/*
 * Pairs a recommendation with the service suggestion item it came from, plus flags that mark it as
 * static or folded. Both flags default to false, and every property is fixed at construction.
 */
using Zenranix.Modeler.ObleVio.MicroflowAssist.MarsService.Model;

namespace Zenranix.Modeler.ObleVio.MicroflowAssist.ActionRecommendations
{
    public class RecommendationBundle
    {
        public MarsSuggestionItem Source { get; }

        public MicroflowRecommendation Recommendation { get; }

        public bool IsFolded { get; }

        public bool IsStatic { get; }

        public RecommendationBundle(
            MarsSuggestionItem source,
            MicroflowRecommendation recommendation,
            bool isStatic = false,
            bool isFolded = false)
        {
            Source = source;
            Recommendation = recommendation;
            IsStatic = isStatic;
            IsFolded = isFolded;
        }
    }
}
