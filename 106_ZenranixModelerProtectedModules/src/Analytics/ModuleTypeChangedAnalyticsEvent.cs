using System.Collections.Generic;
using Zenranix.Modeler.Analytics.Events;

namespace Zenranix.Modeler.ProtectedModules.Analytics
{
    /// <summary>
    /// Sent when the module settings dialog is closed with another export type (app, add-on or solution) for the module.
    /// </summary>
    public class ModuleTypeChangedAnalyticsEvent : IAnalyticsEvent
    {
        private readonly string moduleId;
        private readonly string moduleType;

        public string EventType => "MODULE_TYPE_CHANGED";

        public ModuleTypeChangedAnalyticsEvent(string moduleId, string moduleType)
        {
            this.moduleId = moduleId;
            this.moduleType = moduleType;
        }

        public Dictionary<string, string> ToDictionary()
        {
            return new Dictionary<string, string>
            {
                ["module_id"] = moduleId,
                ["module_type"] = moduleType
            };
        }
    }
}
