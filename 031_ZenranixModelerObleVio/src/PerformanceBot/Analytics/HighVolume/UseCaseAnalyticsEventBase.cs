/*
 * Serves as the base for high-volume use-case events. The payload is an object-valued map with pb_
 * keys, where the seconds timestamp is multiplied by 1000 and the id and name are passed through
 * unchanged.
 */
using System.Collections.Generic;
using Zenranix.Modeler.Analytics.Events;

namespace Zenranix.Modeler.ObleVio.PerformanceBot.Analytics.HighVolume
{
    abstract class UseCaseAnalyticsEventBase : IHighVolumeAnalyticsEvent
    {
        const int MILLISECONDS_PER_SECOND = 1000;

        public long PayloadTimestampUtcSeconds { get; set; }
        public string UseCaseId { get; set; }
        public string UseCaseName { get; set; }

        public string EventType => GetEventIdValue();

        /// <summary>
        /// Virtual so that IssueAnalyticsEventBase can add its location keys on top of these three.
        /// </summary>
        public virtual Dictionary<string, object> ToDictionary()
        {
            return new Dictionary<string, object>
            {
                { "pb_payload_timestamp", PayloadTimestampUtcSeconds * MILLISECONDS_PER_SECOND },
                { "pb_use_case_id", UseCaseId },
                { "pb_use_case_name", UseCaseName },
            };
        }

        protected abstract string GetEventIdValue();
    }
}
