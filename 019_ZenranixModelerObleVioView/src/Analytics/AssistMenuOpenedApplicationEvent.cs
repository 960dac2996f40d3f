/*
 * Describes the analytics events for the assist menu opening. It also defines the suggestion
 * record that the menu shows. ToDictionary flattens the menu location and the offered suggestion
 * types into string pairs for the event payload.
 */
using System.Collections.Generic;
using Zenranix.Modeler.Analytics.Events;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.ObleVio.View.Analytics
{
    class AssistMenuOpenedApplicationEvent : IApplicationEvent
    {
        /// <summary>
        /// Both values are kept as given, with no copying or checks. ToDictionary reads them later.
        /// </summary>
        public AssistMenuOpenedApplicationEvent(IReadOnlyList<AssistMenuSuggestion> suggestions, SuggestionLocationType suggestionLocationType)
        {
            Suggestions = suggestions;
            SuggestionLocationType = suggestionLocationType;
        }

        public string ApplicationEventType => "ASSIST_MENU_OPENED";
        public IReadOnlyList<AssistMenuSuggestion> Suggestions { get; }

        public SuggestionLocationType SuggestionLocationType { get; }

        public Dictionary<string, string> ToDictionary()
        {
            var result = new Dictionary<string, string>
            {
                ["locationType"] = SuggestionLocationType.GetCaption()
            };
            // Each suggestion adds one key, numbered by its position in the list. For example, two
            // suggestions give the keys locationType, suggestion_0 and suggestion_1. Only Type is
            // sent here; Probability is left out of this event.
            Suggestions.ForEach((suggestion, index) => { result.Add($"suggestion_{index}", suggestion.Type); }
                );
            return result;
        }
    }

    /// <summary>
    /// Holds one suggestion type and its probability. Both the opened and selected events read it.
    /// </summary>
    class AssistMenuSuggestion
    {
        public AssistMenuSuggestion(string type, double probability)
        {
            Type = type;
            Probability = probability;
        }

        public string Type { get; }
        public double Probability { get; }
    }
}
