/*
 * Holds per-project user settings for the performance bot: suppressions, disabled best-practice
 * codes, recommendations marked read or suppressed, and a flag recording that a notification was
 * shown. Each list is a private field serialized by Json.NET and exposed only through read-only
 * wrappers, so every change goes through the Set, Add and Remove methods. The factory supplies a
 * new, empty instance as a settings part.
 */
using System.Collections.Generic;
using System.Linq;
using Zenranix.Common;
using Zenranix.Modeler.ObleVio.PerformanceBot.Interfaces;
using Zenranix.Modeler.ObleVio.StaticAssist.StaticCodeAnalysis.Interfaces;
using PerformanceBotSuppression = Zenranix.Modeler.ObleVio.StaticAssist.StaticCodeAnalysis.Interfaces.StaticAssistSuppression;
using PerformanceBotReadRecommendation = Zenranix.Modeler.ObleVio.StaticAssist.StaticCodeAnalysis.Interfaces.StaticAssistReadRecommendation;
using Zenranix.Modeler.ProjectUserSettings;
using Zenranix.Modeler.Utility;
using Newtonsoft.Json;

namespace Zenranix.Modeler.ObleVio.PerformanceBot.Serialization.Configuration
{
    [OldTypeName("Zenranix.Modeler.ObleVio.StaticAssist.StaticCodeAnalysis.Configuration.StaticAssistConfiguration")]
    public class PerformanceBotConfiguration : ProjectUserSettingsPartBase<PerformanceBotConfiguration>, IPerformanceBotConfiguration
    {
        /// <summary>
        /// Serialized through this private field. The public accessor is a method, which Json.NET
        /// does not write, so the data appears once in the output.
        /// </summary>
        [JsonProperty]
        private readonly List<PerformanceBotSuppression> suppressions = new List<PerformanceBotSuppression>();

        /// <summary>
        /// A null version is left out of the written JSON instead of being written as null.
        /// </summary>
        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
        public int? SerializationVersion { get; set; }

        public IEnumerable<PerformanceBotSuppression> Suppressions() => suppressions.AsReadOnly();

        [JsonProperty]
        private readonly List<string> disabledBestPractices = new List<string>();
        
        /// <summary>
        /// JsonIgnore keeps the read-only view out of the output, because the private list already
        /// carries the data. The view wraps the live list, so later changes show through it.
        /// </summary>
        [JsonIgnore]
        public IEnumerable<string> DisabledBestPractices => disabledBestPractices.AsReadOnly();

        [JsonProperty]
        public bool HasShownRecommendationsNotificationForThisApp { get; set; }

        [JsonProperty]
        private readonly List<PerformanceBotReadRecommendation> readRecommendations = new List<PerformanceBotReadRecommendation>();
        
        [JsonIgnore]
        public IEnumerable<PerformanceBotReadRecommendation> ReadRecommendations => readRecommendations.AsReadOnly();
        
        [JsonProperty]
        private readonly List<PerformanceBotReadRecommendation> suppressedRecommendations = new List<PerformanceBotReadRecommendation>();
        
        [JsonIgnore]
        public IEnumerable<PerformanceBotReadRecommendation> SuppressedRecommendations => suppressedRecommendations.AsReadOnly();

        /// <summary>
        /// Replaces the whole list, appending entries in the given order with no duplicate check.
        /// </summary>
        public void SetSuppressions(IEnumerable<PerformanceBotSuppression> newSuppressions)
        {
            suppressions.Clear();
            suppressions.AddRange(newSuppressions);
        }

        public void AddSuppression(PerformanceBotSuppression suppression)
        {
            suppressions.Add(suppression);
        }

        /// <summary>
        /// Matches by Uuid rather than by reference or value equality and removes every entry
        /// sharing that Uuid. A separately built copy with the same Uuid still removes the stored
        /// entry.
        /// </summary>
        public void RemoveSuppression(PerformanceBotSuppression suppression)
        {
            suppressions.RemoveAll(s => s.Uuid == suppression.Uuid);
        }
        
        public void SetDisabledBestPractices([NotNull] IEnumerable<string> bestPractices)
        {

            // Copies the input before clearing. Passing DisabledBestPractices itself, or a lazy
            // query over this list, then keeps its old contents instead of ending up empty.
            var newBestPractices = bestPractices.ToList();
            disabledBestPractices.Clear();
            disabledBestPractices.AddRange(newBestPractices);
        }

        /// <summary>
        /// There is no duplicate check, so adding the same code twice stores it twice, and
        /// RemoveDisabledBestPractices then drops only one copy.
        /// </summary>
        public void AddDisabledBestPractices(string bestPractice)
        {
            disabledBestPractices.Add(bestPractice);
        }

        public void RemoveDisabledBestPractices(string bestPractice)
        {
            disabledBestPractices.Remove(bestPractice);
        }

        public void AddReadRecommendation(PerformanceBotReadRecommendation recommendation)
        {
            readRecommendations.Add(recommendation);
            
        }

        public void RemoveReadRecommendation(PerformanceBotReadRecommendation recommendation)
        {
            // List.Remove drops only the first entry that the element type's Equals treats as
            // equal. Removing an absent entry does nothing.
            readRecommendations.Remove(recommendation);
        }

        public void SuppressRecommendation(PerformanceBotReadRecommendation recommendation)
        {
            suppressedRecommendations.Add(recommendation);
        }
        
        public void UnsuppressRecommendation(PerformanceBotReadRecommendation recommendation)
        {
            suppressedRecommendations.Remove(recommendation);
        }
    }

    [Service]
    public class PerformanceBotConfigurationFactory : IProjectUserSettingsPartFactory
    {
        /// <summary>
        /// Returns a fresh configuration with empty lists and default flags; no stored data is
        /// loaded here.
        /// </summary>
        public IProjectUserSettingsPart Create()
        {
            return new PerformanceBotConfiguration();
        }
    }
}
