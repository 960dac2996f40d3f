/*
 * A per-project user settings part holding the suppression list and two flags, serialized through
 * Json.NET. The private list itself is serialized, and Suppressions hands out a read-only view of
 * it.
 */
using Zenranix.Common;
using Zenranix.Modeler.ProjectUserSettings;
using Newtonsoft.Json;
using System.Collections.Generic;
using System.Linq;

namespace Zenranix.Modeler.Suppressions
{
    public class SuppressionRules : ProjectUserSettingsPartBase<SuppressionRules>
    {
        [JsonProperty]
        private readonly List<Suppression> suppressions = new List<Suppression>();

        [JsonProperty]
        public bool SuppressAppStoreWarnings { get; set; }

        [JsonProperty]
        public bool ShowSuppressionInfo { get; set; } = true;

        [JsonIgnore]
        public IEnumerable<Suppression> Suppressions => suppressions.AsReadOnly();

        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
        public int? SerializationVersion { get; set; }

        public void SetSuppressions([NotNull] IEnumerable<Suppression> sups)
        {
            // The input is copied before Clear. Passing this object's own Suppressions view, which
            // wraps the same list, therefore keeps its entries instead of ending up empty.
            var suppressionsByValue = sups.ToList();
            suppressions.Clear();
            suppressions.AddRange(suppressionsByValue);
        }
    }
}
