/*
 * Carries one finished inspection's id, duration and timestamp for the high-volume channel and
 * flattens them into an object-valued map under pb_ keys.
 */
using System;
using System.Collections.Generic;
using Zenranix.Modeler.Analytics.Events;

namespace Zenranix.Modeler.ObleVio.PerformanceBot.Analytics.HighVolume
{
    class InspectionFinishedAnalyticsEvent : IHighVolumeAnalyticsEvent
    {
        /// <summary>
        /// The timestamp is held in seconds but sent in milliseconds, so 5 seconds is serialized as
        /// 5000.
        /// </summary>
        const int MILLISECONDS_PER_SECOND = 1000;

        public Guid InspectionId { get; set; }
        public long PayloadTimestampUtcSeconds { get; set; }
        /// <summary>
        /// Sent unchanged; LogInspectionFinished fills it from elapsedMilliseconds, so it is
        /// already in milliseconds.
        /// </summary>
        public long Duration { get; set; }

        public string EventType => "PERFORMANCE_BOT_INSPECTION_FINISHED";

        public Dictionary<string, object> ToDictionary()
        {
            return new Dictionary<string, object>
            {
                { "pb_inspection_id", InspectionId.ToString() },
                { "pb_payload_timestamp", PayloadTimestampUtcSeconds * MILLISECONDS_PER_SECOND },
                { "pb_duration", Duration }
            };
        }
    }
}
