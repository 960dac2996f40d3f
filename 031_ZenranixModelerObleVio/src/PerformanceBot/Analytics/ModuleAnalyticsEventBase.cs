/*
 * Base for module-level analytics events. Subclasses supply the event type, and the base
 * serialises the payload timestamp from Unix seconds along with the module id.
 */
using System;
using System.Collections.Generic;
using Zenranix.Modeler.Analytics.Events;

namespace Zenranix.Modeler.ObleVio.PerformanceBot.Analytics
{
    abstract class ModuleAnalyticsEventBase : IAnalyticsEvent
    {
        public abstract string EventType { get; }

        public long PayloadTimestampUtcSeconds { get; set; }
        public Guid ModuleId { get; set; }

        /// <summary>
        /// Virtual so that subclasses can extend the dictionary with more keys.
        /// </summary>
        public virtual Dictionary<string, string> ToDictionary()
        {
            return new Dictionary<string, string>
            {
                ["payload_timestamp"] = AnalyticsUtils.FormatTimeStamp(PayloadTimestampUtcSeconds),
                ["module_id"] = ModuleId.ToString(),
            };
        }
    }
}
