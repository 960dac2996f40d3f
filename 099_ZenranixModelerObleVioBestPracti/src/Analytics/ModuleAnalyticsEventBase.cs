/*
 * Base for module-level events. It reports the module id and a timestamp converted from seconds to
 * milliseconds, such as 5 seconds becoming "5000". Subclasses set only EventType.
 */
using System;
using System.Collections.Generic;
using Zenranix.Modeler.Analytics.Events;

namespace Zenranix.Modeler.ObleVio.BestPracticeBot.Analytics;

internal abstract class ModuleAnalyticsEventBase : IAnalyticsEvent
{
    private const int MILLISECONDS_PER_SECOND = 1000;
    public abstract string EventType { get; }
    public long PayloadTimestampUtcSeconds { get; set; }
    public Guid ModuleId { get; set; }

    public virtual Dictionary<string, string> ToDictionary()
    {
        return new Dictionary<string, string>()
        {
            ["pb_payload_timestamp"] = (PayloadTimestampUtcSeconds * MILLISECONDS_PER_SECOND).ToString(),
            ["pb_module_id"] = ModuleId.ToString(),
        };
    }
}
