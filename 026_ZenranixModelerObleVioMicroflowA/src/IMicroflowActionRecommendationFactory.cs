/*
 * Contract that turns one recommended action at a given suggestion point into a sequence of
 * microflow recommendations.
 */
using System.Collections.Generic;
using Zenranix.Modeler.ObleVio.MicroflowAssist.ActionRecommendations;
using Zenranix.Modeler.ObleVio.MicroflowAssist.MarsService.Model;

namespace Zenranix.Modeler.ObleVio.MicroflowAssist
{
    public interface IMicroflowActionRecommendationFactory
    {
        IEnumerable<MicroflowRecommendation> Create(ISuggestionPoint suggestionPoint, IMxObject recommendedAction);
    }
}
