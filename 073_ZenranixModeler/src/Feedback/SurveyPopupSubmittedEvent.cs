/*
 * Reports the answers given in a survey popup as an analytics event. It uses the same
 * "correlation_id" key as the opened event, and ToDictionary serializes the answer map into a
 * single JSON string under "answers".
 */
using System.Collections.Generic;
using Zenranix.Modeler.Analytics.Events;
using System.Text.Json;

namespace Zenranix.Modeler.Feedback
{
    public class SurveyPopupSubmittedEvent: IAnalyticsEvent
    {
        private readonly string correlationId;
        private readonly IDictionary<string, string> answers;

        public string EventType => "SURVEY_POPUP_SUBMITTED";

        public SurveyPopupSubmittedEvent(string correlationId, IDictionary<string, string> answers)
        {
            this.correlationId = correlationId;
            this.answers = answers;
        }

        public Dictionary<string, string> ToDictionary() => new()
        {
            {"correlation_id", correlationId},
            {"answers", JsonSerializer.Serialize(answers)},
        };
    }
}
