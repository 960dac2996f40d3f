/*
 * Turns the opening of a survey popup into an analytics event. The constructor stores a
 * correlation id, a popup variant and a map of questions. ToDictionary returns them as string
 * pairs, with the question map serialized by System.Text.Json into one JSON string under
 * "questions", so every value stays a plain string.
 */
using System.Collections.Generic;
using Zenranix.Modeler.Analytics.Events;
using System.Text.Json;

namespace Zenranix.Modeler.Feedback
{
    public class SurveyPopupOpenedEvent : IAnalyticsEvent
    {
        private readonly string correlationId;
        private readonly string popupVariant;
        private readonly IDictionary<string, string> questions;

        public string EventType => "SURVEY_POPUP_OPENED";

        public SurveyPopupOpenedEvent(string correlationId, string popupVariant, IDictionary<string, string> questions)
        {
            this.correlationId = correlationId;
            this.popupVariant = popupVariant;
            this.questions = questions;
        }

        public Dictionary<string, string> ToDictionary() => new()
        {
            {"correlation_id", correlationId},
            {"popup_variant", popupVariant},
            {"questions", JsonSerializer.Serialize(questions)},
        };
    }
}
