/*
 * Analytics event for a finished inspection. It serialises the inspection id, the payload
 * timestamp turned from Unix seconds into ISO 8601, and the duration.
 */
using System;
using System.Collections.Generic;
using Zenranix.Modeler.Analytics.Events;

namespace Zenranix.Modeler.ObleVio.PerformanceBot.Analytics
{
    class InspectionFinishedAnalyticsEvent : IAnalyticsEvent
    {
        public Guid InspectionId { get; set; }

        public long PayloadTimestampUtcSeconds { get; set; }

        public long Duration { get; set; }

        public string EventType => "PERFORMANCE_BOT_INSPECTION_FINISHED";

        /// <summary>
        /// Timestamps go through AnalyticsUtils, so events format them the same way. Duration is
        /// written with its default number formatting.
        /// </summary>
        public Dictionary<string, string> ToDictionary()
        {
            return new Dictionary<string, string>
            {
                ["inspection_id"] = InspectionId.ToString(),
                ["payload_timestamp"] = AnalyticsUtils.FormatTimeStamp(PayloadTimestampUtcSeconds),
                ["duration"] = Duration.ToString(),
            };
        }
    }
}
