/*
 * Holds a selected assist suggestion as an immutable analytics event and flattens it into string
 * key-value pairs for reporting. The constructor sets every value once. ToDictionary always writes
 * the three flags as Boolean strings ("True" or "False"). It adds the created object id and the
 * suggestion details only when they are present.
 */
using System.Collections.Generic;
using Zenranix.Modeler.Analytics.Events;

namespace Zenranix.Modeler.ObleVio.MicroflowAssist.View.Analytics
{
    internal class AssistSuggestionSelectedAnalyticsEvent : IAnalyticsEvent
    {
        public AssistSuggestionSelectedAnalyticsEvent(AssistMenuSuggestion selectedSuggestion, bool isFolded, bool isStatic, bool isParameterised, string createdMicroflowObjectId)
        {
            SelectedSuggestion = selectedSuggestion;
            IsFolded = isFolded;
            IsStatic = isStatic;
            IsParameterised = isParameterised;
            CreatedMicroflowObjectId = createdMicroflowObjectId;
        }

        public string EventType => "ASSIST_SUGGESTION_SELECTED";

        public AssistMenuSuggestion SelectedSuggestion { get; }

        public bool IsFolded { get; }

        public bool IsStatic { get; }

        public bool IsParameterised { get; }

        public string CreatedMicroflowObjectId { get; }

        public Dictionary<string, string> ToDictionary()
        {
            var eventDictionary = new Dictionary<string, string>
            {
                { "isFolded", IsFolded.ToString() },
                { "isStatic", IsStatic.ToString() },
                { "isParameterised", IsParameterised.ToString() }
            };
            // Null or empty ids are left out rather than sent as empty values, so consumers must
            // treat this key as optional.
            if (!string.IsNullOrEmpty(CreatedMicroflowObjectId))
            {
                eventDictionary.Add("createdMicroflowObjectId", CreatedMicroflowObjectId);
            }

            // A null suggestion drops both the type and probability keys together, never just one
            // of them.
            if (SelectedSuggestion != null)
            {
                eventDictionary.Add("selected_suggestion_type", SelectedSuggestion.Type);
                // Invariant culture keeps the number format independent of the user's locale, so a
                // value such as 0.75 is never written as "0,75".
                eventDictionary.Add("selected_suggestion_probability", SelectedSuggestion.Probability.ToString(System.Globalization.CultureInfo.InvariantCulture));
            }
            return eventDictionary;
        }
    }
}
