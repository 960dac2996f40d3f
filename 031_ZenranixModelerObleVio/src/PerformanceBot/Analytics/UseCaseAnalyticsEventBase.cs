/*
 * Serves as the base for use-case events on the standard channel. Here the payload is
 * string-valued with unprefixed keys, and the seconds timestamp goes through
 * AnalyticsUtils.FormatTimeStamp instead of being scaled to milliseconds.
 */
using System.Collections.Generic;
using Zenranix.Modeler.Analytics.Events;

namespace Zenranix.Modeler.ObleVio.PerformanceBot.Analytics
{
    abstract class UseCaseAnalyticsEventBase : IAnalyticsEvent
    {
        public long PayloadTimestampUtcSeconds { get; set; }
        public string UseCaseId { get; set; }
        public string UseCaseName { get; set; }

        public string EventType => GetEventIdValue();

        public virtual Dictionary<string, string> ToDictionary()
        {
            return new Dictionary<string, string>
            {
                { "payload_timestamp", AnalyticsUtils.FormatTimeStamp(PayloadTimestampUtcSeconds) },
                { "use_case_id", UseCaseId },
                { "use_case_name", UseCaseName },
            };
        }

        protected abstract string GetEventIdValue();
    }
}
