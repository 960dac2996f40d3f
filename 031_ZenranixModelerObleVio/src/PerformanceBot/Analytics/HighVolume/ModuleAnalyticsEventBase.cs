/*
 * Serves as the base for module-level high-volume events. Subclasses override only EventType, and
 * the payload holds the module id as a string plus the timestamp converted from seconds to
 * milliseconds, so 5 becomes 5000.
 */
using System;
using System.Collections.Generic;
using Zenranix.Modeler.Analytics.Events;

namespace Zenranix.Modeler.ObleVio.PerformanceBot.Analytics.HighVolume
{
    abstract class ModuleAnalyticsEventBase : IHighVolumeAnalyticsEvent
    {
        const int MILLISECONDS_PER_SECOND = 1000;

        public long PayloadTimestampUtcSeconds { get; set; }
        public Guid ModuleId { get; set; }

        public abstract string EventType { get; }

        public virtual Dictionary<string, object> ToDictionary()
        {
            return new Dictionary<string, object>
            {
                { "pb_payload_timestamp", PayloadTimestampUtcSeconds * MILLISECONDS_PER_SECOND },
                { "pb_module_id", ModuleId.ToString() }
            };
        }
    }
}
