/*
 * Persisted performance bot history: a version number, whether analytics sending was enabled, and
 * the recommendations from the previous inspection. The recommendations are kept in a set that
 * merges entries with the same code and cause location.
 */
using Newtonsoft.Json;
using System.Collections.Generic;
using Zenranix.Modeler.ObleVio.PerformanceBot.Interfaces;

namespace Zenranix.Modeler.ObleVio.PerformanceBot.Serialization.History
{
    public class SerializablePerformanceBotHistory
    {
        public const int CURRENT_SERIALIZATION_VERSION = 1;

        [JsonProperty("serializationVersion")]
        public int SerializationVersion { get; set; }
        
        [JsonProperty("wasSendAnalyticsEventsEnabled")]
        public bool WasSendAnalyticsEventsEnabled { get; set; }
        
        [JsonProperty("recommendationsInPreviousInspection")]
        public HashSet<PerformanceBotHistoricalRecommendation> RecommendationsInPreviousInspection { get; set; } = new HashSet<PerformanceBotHistoricalRecommendation>();

        /// <summary>
        /// Not serialized, so new and deserialized instances both start as true until other code
        /// sets it to false.
        /// </summary>
        [JsonIgnore]
        public bool IsDefaultUnloadedState { get; set; } = true;
    }
}
