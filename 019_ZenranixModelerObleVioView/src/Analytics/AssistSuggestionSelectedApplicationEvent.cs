/*
 * Describes the analytics event sent when the user picks an assist suggestion. ToDictionary always
 * writes the three flags. The created object id and the suggestion's type and probability are
 * added only when they are present.
 */
using System.Collections.Generic;
using Zenranix.Modeler.Analytics.Events;

namespace Zenranix.Modeler.ObleVio.View.Analytics
{
    class AssistSuggestionSelectedApplicationEvent : IApplicationEvent
    {
        public AssistSuggestionSelectedApplicationEvent(AssistMenuSuggestion selectedSuggestion, bool isFolded,
            bool isStatic, bool isParameterised, string createdMicroflowObjectId)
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
            // The bool values become "True" or "False" through bool.ToString.
            var result = new Dictionary<string, string>
            {
                {"isFolded", IsFolded.ToString()},
                {"isStatic", IsStatic.ToString()},
                {"isParameterised", IsParameterised.ToString()}
            };

            // Null and empty ids are both left out, so the key is missing rather than empty.
            if (!string.IsNullOrEmpty(CreatedMicroflowObjectId))
            {
                result.Add("createdMicroflowObjectId", CreatedMicroflowObjectId);
            }

            // With no selected suggestion, neither the type key nor the probability key is
            // written.
            if (SelectedSuggestion != null)
            {
                result.Add("selected_suggestion_type", SelectedSuggestion.Type);
                // The invariant culture keeps the decimal separator the same on every locale. For
                // example, 0.75 is written as "0.75", never "0,75".
                result.Add("selected_suggestion_probability", SelectedSuggestion.Probability.ToString(System.Globalization.CultureInfo.InvariantCulture));
            }

            return result;
        }
    }
}
