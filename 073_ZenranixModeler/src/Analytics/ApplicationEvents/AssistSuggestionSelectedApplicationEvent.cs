/*
 * Analytics event for choosing an assist suggestion. It records three flags, the id of any
 * microflow object that was created, and the chosen suggestion. ToDictionary turns these into
 * string pairs: the three flags are always present, while the id and the suggestion keys appear
 * only when they have a value.
 */
using System;
using System.Collections.Generic;
using System.Globalization;

namespace Zenranix.Modeler.Analytics.ApplicationEvents
{
    public class AssistSuggestionSelectedApplicationEvent : IApplicationEvent
    {
        public AssistSuggestionSelectedApplicationEvent(AssistMenuSuggestion selectedSuggestion, bool isFolded, bool isStatic, bool isParameterised, string createdMicroflowObjectId)
        {
            SelectedSuggestion = selectedSuggestion;
            IsFolded = isFolded;
            IsStatic = isStatic;
            IsParameterised = isParameterised;
            CreatedMicroflowObjectId = createdMicroflowObjectId;
        }

        public string ApplicationEventType => "ASSIST_SUGGESTION_SELECTED";

        public AssistMenuSuggestion SelectedSuggestion { get; }

        public bool IsFolded { get; }

        public bool IsStatic { get; }

        public bool IsParameterised { get; }

        public string CreatedMicroflowObjectId { get; }

        public Dictionary<string, string> ToDictionary()
        {
            // bool.ToString gives "True" or "False", so these entries always hold one of those two
            // strings.
            var eventDictionary = new Dictionary<string, string>
            {
                {"isFolded", IsFolded.ToString()},
                {"isStatic", IsStatic.ToString()},
                {"isParameterised", IsParameterised.ToString()}
            };

            // A null or empty id leaves out the key entirely rather than storing an empty value.
            if (!String.IsNullOrEmpty(CreatedMicroflowObjectId))
            {
                eventDictionary.Add("createdMicroflowObjectId", CreatedMicroflowObjectId);
            }

            // With no selected suggestion, both the type key and the probability key are left out.
            // A probability of 0.25, for example, is stored as "0.25".
            if (SelectedSuggestion != null)
            {
                eventDictionary.Add("selected_suggestion_type", SelectedSuggestion.Type);
                // Formatted with the invariant culture, so the decimal separator is the same on
                // every machine.
                eventDictionary.Add("selected_suggestion_probability", Convert.ToString(SelectedSuggestion.Probability, CultureInfo.InvariantCulture));
            }

            return eventDictionary;
        }
    }
}
