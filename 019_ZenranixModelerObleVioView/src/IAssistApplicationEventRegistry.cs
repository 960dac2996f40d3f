/*
 * Receives assist usage notifications: a suggestion being applied, the menu opening or closing,
 * and a microflow object being created.
 */
using Zenranix.Modeler.ObleVio.ActionRecommendations;
using Zenranix.Modeler.Microflows;
using System.Collections.Generic;

namespace Zenranix.Modeler.ObleVio.View
{
    public interface IAssistApplicationEventRegistry
    {
        void RegisterAssistSuggestionSelected(RecommendationBundle recommendationbundle,
            MicroflowRecommendationApplyResult applyResult);

        /// <summary>
        /// Takes the suggestion point along with the two groups of recommendations that were
        /// offered, assist and flow suggestion groups, so both can be recorded.
        /// </summary>
        void RegisterAssistMenuOpened(ISuggestionPoint suggestionPoint,
            IEnumerable<MicroflowRecommendationGroup> assistRecommendationGroups, IEnumerable<MicroflowRecommendationGroup> flowSuggestionGroups);

        void RegisterAssistMenuClosed();

        void RegisterMicroflowObjectCreated(IMicroflowObject microflowObject);
    }
}
