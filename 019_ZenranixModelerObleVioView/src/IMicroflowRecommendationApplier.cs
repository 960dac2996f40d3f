/*
 * Applies a recommendation bundle at the position a suggestion point view shows.
 */
using Zenranix.Modeler.ObleVio.ActionRecommendations;

namespace Zenranix.Modeler.ObleVio.View
{
    public interface IMicroflowRecommendationApplier
    {
        void Apply(RecommendationBundle recommendation, ISuggestionPointView suggestionPointView);
    }
}
