/*
 * Payload for a deleted module, carrying only its ID under module_id.
 */
using System;
using System.Collections.Generic;

namespace Zenranix.Modeler.Analytics.Events
{
    public class ModuleDeletedAnalyticsEvent : IAnalyticsEvent
    {
        private readonly Guid moduleId;

        public string EventType => "MODULE_DELETED";

        public ModuleDeletedAnalyticsEvent(Guid moduleId)
        {
            this.moduleId = moduleId;
        }

        public Dictionary<string, string> ToDictionary()
        {
            // Guid.ToString uses the default lowercase hyphenated format.
            return new Dictionary<string, string>
            {
                ["module_id"] = moduleId.ToString()
            };
        }
    }
}
