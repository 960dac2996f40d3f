/*
 * Holds the fields shared by native packager analytics events and flattens them into string
 * key/value pairs. Subclasses pass their raw arguments to the constructor and supply EventType,
 * and they may override ToDictionary to append their own keys to this base set.
 */
using Zenranix.Modeler.Analytics.Events;
using System.Collections.Generic;

namespace Zenranix.Modeler.WebUI.Analytics.Native
{
    internal abstract class NativePackagerAnalyticsEventBase : IAnalyticsEvent
    {
        public string DeploymentId { get; }

        public string Platform { get; }

        public string PackagerMode { get; }

        public string ErrorName { get; }

        public string ErrorMessage { get; }
        
        /// <summary>
        /// Unlike the other properties this one has a public setter, so ToDictionary reports
        /// whatever value it holds when it is called.
        /// </summary>
        public bool UsesWatchman { get; set; }

        public abstract string EventType { get; }

        protected NativePackagerAnalyticsEventBase(string deploymentId, bool isServing, string platform, string errorName, string errorMessage, bool usesWatchman)
        {
            DeploymentId = deploymentId;
            // The isServing flag is kept only as a label under the mode key: true gives "serving",
            // false gives "bundling".
            PackagerMode = isServing ? "serving" : "bundling";
            Platform = platform;
            ErrorName = errorName;
            ErrorMessage = errorMessage;
            UsesWatchman = usesWatchman;
        }

        public virtual Dictionary<string, string> ToDictionary() => new()
        {
            { "error_name", ErrorName },
            { "error_message", ErrorMessage },
            { "deployment_id", DeploymentId},
            { "platform", Platform },
            { "mode", PackagerMode },
            { "uses_watchman", UsesWatchman.ToString() }
        };
    }
}
