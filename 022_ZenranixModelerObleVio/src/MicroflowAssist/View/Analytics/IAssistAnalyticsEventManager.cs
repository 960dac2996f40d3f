/*
 * Declares the calls the assist view makes to report analytics: a suggestion being applied, and
 * the assist menu opening and closing.
 */
using System.Collections.Generic;
using Zenranix.Modeler.ObleVio.MicroflowAssist.ActionRecommendations;

namespace Zenranix.Modeler.ObleVio.MicroflowAssist.View.Analytics
{
    public interface IAssistAnalyticsEventManager
    {
        void RegisterAssistSuggestionSelected(RecommendationBundle recommendationbundle, MicroflowRecommendationApplyResult applyResult);

        /// <summary>
        /// Assist groups and flow-suggestion groups arrive as separate sequences, so an
        /// implementation can tell the two apart.
        /// </summary>
        void RegisterAssistMenuOpened(ISuggestionPoint suggestionPoint, IEnumerable<MicroflowRecommendationGroup> assistRecommendationGroups, IEnumerable<MicroflowRecommendationGroup> flowSuggestionGroups);
        
        void RegisterAssistMenuClosed();
    }
}
