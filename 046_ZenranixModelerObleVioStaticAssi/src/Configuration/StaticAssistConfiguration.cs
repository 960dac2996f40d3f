/*
 * Holds the static-assist settings stored as one part of the project user settings: a list of
 * suppressions and a list of disabled use-case names. The private fields are what JSON serializes,
 * while the public properties give read-only views. Callers change the lists only through the Set,
 * Add and Remove methods.
 */
using Zenranix.Common;

namespace Zenranix.Modeler.ObleVio.StaticAssist.StaticCodeAnalysis.Configuration
{
    using System.Collections.Generic;
    using System.Linq;
    using Zenranix.Modeler.ObleVio.StaticAssist.StaticCodeAnalysis.Interfaces;
    using Zenranix.Modeler.ProjectUserSettings;
    using Zenranix.Modeler.Utility;
    using Newtonsoft.Json;

    public class StaticAssistConfiguration : ProjectUserSettingsPartBase<StaticAssistConfiguration>
    {
        [JsonProperty]
        private readonly List<StaticAssistSuppression> suppressions = new List<StaticAssistSuppression>();

        [JsonProperty]
        private readonly List<string> disabledUseCases = new List<string>();

        [JsonIgnore]
        public IEnumerable<StaticAssistSuppression> Suppressions => suppressions.AsReadOnly();

        /// <summary>
        /// Null is left out of the JSON, so settings with no version write no field.
        /// </summary>
        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
        public int? SerializationVersion { get; set; }

        [JsonIgnore]
        public IEnumerable<string> DisabledUseCases => disabledUseCases.AsReadOnly();

        public void SetSuppressions([NotNull] IEnumerable<StaticAssistSuppression> sups)
        {
            // The input is copied before Clear, so passing Suppressions itself, a view over this
            // same list, does not empty it before it is read.
            var list = sups.ToList();

            suppressions.Clear();
            suppressions.AddRange(list);
        }

        public void AddSuppression(StaticAssistSuppression suppression)
        {
            suppressions.Add(suppression);
        }

        public void RemoveSuppression(StaticAssistSuppression suppression)
        {
            // Matches by Uuid rather than by reference, so every stored entry with that Uuid is
            // removed, duplicates included.
            suppressions.RemoveAll(s => s.Uuid == suppression.Uuid);
        }

        public void SetDisabledUseCases([NotNull] IEnumerable<string> useCases)
        {
            var list = useCases.ToList();

            disabledUseCases.Clear();
            disabledUseCases.AddRange(list);
        }

        public void AddDisabledUseCase(string useCase)
        {
            disabledUseCases.Add(useCase);
        }

        public void RemoveDisabledUseCase(string useCase)
        {
            // List.Remove drops only the first equal string, so a name added twice stays listed
            // once.
            disabledUseCases.Remove(useCase);
        }
    }
}
