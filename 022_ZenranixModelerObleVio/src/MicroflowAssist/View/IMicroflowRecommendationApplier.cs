/*
 * Declares how a chosen recommendation bundle is applied at the place marked by a suggestion point
 * view.
 */
using Zenranix.Modeler.ObleVio.MicroflowAssist.ActionRecommendations;

namespace Zenranix.Modeler.ObleVio.MicroflowAssist.View
{
    public interface IMicroflowRecommendationApplier
    {
        void Apply(RecommendationBundle recommendation, ISuggestionPointView suggestionPointView);
    }
}
