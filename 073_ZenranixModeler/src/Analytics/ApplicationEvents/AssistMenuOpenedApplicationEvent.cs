/*
 * Analytics event that records which suggestions an assist menu offered. ToDictionary stores each
 * suggestion's type under the key "suggestion_" plus the index ForEach supplies, so repeated types
 * stay as separate entries; probabilities are left out.
 */
using System.Collections.Generic;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Analytics.ApplicationEvents
{
    public class AssistMenuOpenedApplicationEvent : IApplicationEvent
    {
        public AssistMenuOpenedApplicationEvent(IReadOnlyList<AssistMenuSuggestion> suggestions)
        {
            Suggestions = suggestions;
        }

        public string ApplicationEventType => "ASSIST_MENU_OPENED";

        public IReadOnlyList<AssistMenuSuggestion> Suggestions { get; }

        public Dictionary<string, string> ToDictionary()
        {
            var eventDictionary = new Dictionary<string, string>();
            Suggestions.ForEach((suggestion, index) =>
            {
                eventDictionary.Add($"suggestion_{index}", suggestion.Type);
            });
            return eventDictionary;
        }
    }
}
