/*
 * Packs runtime startup metrics into a flat string dictionary that StartupManager passes to the
 * analytics event manager as a RUNTIME_STARTED event.
 */
using System.Collections.Generic;
using Zenranix.Modeler.Analytics.Events;

namespace Zenranix.Modeler.RuntimeConnector
{
    public class RuntimeStartedEvent : IAnalyticsEvent
    {
        internal const string RUNTIME_STARTED = "RUNTIME_STARTED";

        public RuntimeStartedEvent(string deploymentId, bool userQueried, RuntimeStartupMetrics runtimeStartupMetrics)
        {
            EventType = RUNTIME_STARTED;
            // Built once here, and every ToDictionary call returns this same instance. A null
            // timestamp or duration becomes an empty string. Subtasks are comma-joined inside
            // brackets, so subtasks a and b give "[a,b]", and null gives "[]".
            this.dictionary = new Dictionary<string, string>
            {
                {"deployment_id", deploymentId},
                {"start_timestamp", runtimeStartupMetrics.StartTimestamp.ToString()},
                {"duration", runtimeStartupMetrics.Duration.ToString()},
                {"result", runtimeStartupMetrics.Result.ToString()},
                {"reason", runtimeStartupMetrics.Reason},
                {"user_queried", userQueried.ToString()},
                {"subtasks", "[" + (runtimeStartupMetrics.Subtasks == null ? "" : string.Join(",", runtimeStartupMetrics.Subtasks)) + "]"}
            };
        }

        public string EventType { get; }
        private readonly Dictionary<string, string> dictionary;
        public virtual Dictionary<string, string> ToDictionary()
        {
            return this.dictionary;
        }
    }
}
