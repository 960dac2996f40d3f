/*
 * Holds the details of one loaded extension and turns them into string key-value pairs under the
 * event type EXTENSION_LOADED, ready to hand to an analytics event manager. The constructor only
 * stores its arguments, and ToDictionary does all of the conversion.
 */
using System.Collections.Generic;
using Zenranix.Modeler.Analytics.Events;
using Zenranix.Modeler.Extensibility.AddOnModules;

namespace Zenranix.Modeler.Extensibility.Analytics
{
    internal class ExtensionLoadedAnalyticsEvent : IAnalyticsEvent
    {
        private readonly string? moduleId;
        private readonly string? appStoreVersionGuid;
        private readonly string? hash;
        private readonly bool isDevelopmentFlagOn;
        private readonly LoadedExtensionMode mode;
        private readonly ExtensionType extensionType;
        private readonly Source? source;
        private readonly LoadTrigger loadTrigger;

        public ExtensionLoadedAnalyticsEvent(string? moduleId, string? appStoreVersionGuid, string? hash, bool isDevelopmentFlagOn,
            LoadedExtensionMode mode, ExtensionType extensionType, Source? source, LoadTrigger trigger)
        {
            this.moduleId = moduleId;
            this.appStoreVersionGuid = appStoreVersionGuid;
            this.hash = hash;
            this.isDevelopmentFlagOn = isDevelopmentFlagOn;
            this.mode = mode;
            this.extensionType = extensionType;
            this.source = source;
            this.loadTrigger = trigger;
        }

        public string EventType => "EXTENSION_LOADED";

        public Dictionary<string, string> ToDictionary()
        {
            // All eight keys are always present. Null strings and a null source become empty
            // strings, and the bool and the enums go through ToString, so a true flag is sent as
            // "True". Some keys differ from the field names: the store version goes out as
            // marketplace_content_version_id, the flag as has_feature_flag and the trigger as
            // context.
            return new Dictionary<string, string>
            {
                {"module_id", moduleId ?? ""},
                {"marketplace_content_version_id", appStoreVersionGuid ?? ""},
                {"hash", hash ?? ""},
                {"has_feature_flag", isDevelopmentFlagOn.ToString()},
                {"mode", mode.ToString()},
                {"type", extensionType.ToString()},
                {"source", source?.ToString() ?? ""},
                {"context", loadTrigger.ToString()}
            };
        }
    }
}
