/*
 * Analytics event for the assist menu opening, sending the suggestion location type and the type
 * of each suggestion shown.
 */
using System.Collections.Generic;
using Zenranix.Modeler.Analytics.Events;
using Zenranix.Common;
using Zenranix.Common.Util;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.ObleVio.MicroflowAssist.View.Analytics
{
    internal class AssistMenuOpenedAnalyticsEvent : IAnalyticsEvent
    {
        public AssistMenuOpenedAnalyticsEvent(IReadOnlyList<AssistMenuSuggestion> suggestions, SuggestionLocationType suggestionLocationType)
        {
            Suggestions = suggestions;
            SuggestionLocationType = suggestionLocationType;
        }

        public string EventType => "ASSIST_MENU_OPENED";
        public IReadOnlyList<AssistMenuSuggestion> Suggestions { get; }
        public SuggestionLocationType SuggestionLocationType { get; }

        public Dictionary<string, string> ToDictionary()
        {
            var dictionary = new Dictionary<string, string>
            {
                { "locationType", SuggestionLocationType.GetCaption() }
            };
            // Each suggestion adds a suggestion_{index} key in list order holding only its Type,
            // so probabilities are not sent. Because the indexes are distinct, Add cannot collide
            // with another key.
            Suggestions.ForEach((suggestion, index) => dictionary.Add($"suggestion_{index}", suggestion.Type));
            return dictionary;
        }
    }
}
