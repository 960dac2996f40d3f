/*
 * Contract that turns one recommended action at a suggestion point into zero or more microflow
 * recommendations.
 */
using System.Collections.Generic;
using Zenranix.Modeler.ObleVio.ActionRecommendations;
using Zenranix.Modeler.ObleVio.MarsService.Model;

namespace Zenranix.Modeler.ObleVio
{
    public interface IMicroflowActionRecommendationFactory
    {
        IEnumerable<MicroflowRecommendation> Create(ISuggestionPoint suggestionPoint, IMxObject recommendedAction);
    }
}
