/*
 * Reads startup metrics from the startup_metrics object of a runtime JSON response into nullable
 * fields and wraps the result in an Option.
 */
using System.Collections.Generic;
using System.Linq;
using Zenranix.Modeler.Analytics.Events;
using Zenranix.Common;
using Zenranix.Modeler.Utility;
using Newtonsoft.Json.Linq;

namespace Zenranix.Modeler.RuntimeConnector
{
    public class RuntimeStartupMetrics
    {
        public long? StartTimestamp { get; set; }
        public long? Duration { get; set; }
        /// <summary>
        /// ToRuntimeStartupMetricsFrom does not set this, so it keeps the default OperationResult
        /// value unless a caller assigns it.
        /// </summary>
        public OperationResult Result { get; set; }
        [CanBeNull]
        public string Reason { get; set; }
        public List<string> Subtasks { get; set; }
        
        public static Option<RuntimeStartupMetrics> ToRuntimeStartupMetricsFrom(JObject json)
        {
            return Option.From(json)
                .Select(j =>
                {
                    // The as-cast yields null when startup_metrics is absent or is not an object,
                    // and the ?. chains then leave every field null instead of throwing.
                    var runtimeStartupMetrics = (j.GetValue("startup_metrics") as JObject);
                    return new RuntimeStartupMetrics
                    {
                        StartTimestamp = runtimeStartupMetrics?.GetValue("start_timestamp")?.Value<long>(),
                        Duration = runtimeStartupMetrics?.GetValue("duration")?.Value<long>(),
                        Reason = runtimeStartupMetrics?.GetValue("reason")?.Value<string>(),
                        Subtasks = runtimeStartupMetrics?
                            .GetValue("subtasks")?
                            .ToObject<List<JObject>>()?
                            .Select(obj => obj.ToString())
                            .ToList()
                    };
                });
        }
    }
}
