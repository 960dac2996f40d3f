/*
 * Contract that rates a Java action against a module and returns the rating as a long.
 */
using Zenranix.Modeler.Core;
using Zenranix.Modeler.JavaActions;

namespace Zenranix.Modeler.ObleVio.ActionRecommendations.RecommendationCreators
{
    public interface IJavaActionCallActionRecommendationScorer
    {
        long CalculateScore(JavaAction javaAction, IModule module);
    }
}
