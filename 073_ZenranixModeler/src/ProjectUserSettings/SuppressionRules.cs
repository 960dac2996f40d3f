/*
 * Persisted suppression settings: an app-store flag, a display flag and the list of rules.
 */
using System.Collections.Generic;
using System.Linq;
using Zenranix.Modeler.Utility;
using Newtonsoft.Json;
using Zenranix.Common;

namespace Zenranix.Modeler.ProjectUserSettings
{
	public class SuppressionRules
	{
		[JsonProperty]
		public bool SuppressAppStoreWarnings {
			get;
			set;
		}

		[JsonProperty]
		public bool ShowSuppressionInfo { get; set; } = true;

		/// <summary>
		/// Private but serialized through JsonProperty. It is exposed read-only, and the only way
		/// to replace its contents is SetSuppressions.
		/// </summary>
		[JsonProperty] private readonly List<Suppression> suppressions = new List<Suppression>();

		[JsonIgnore]
		public IEnumerable<Suppression> Suppressions => suppressions.AsReadOnly();

		[JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
		public int? SerializationVersion { get; set; }

		/// <summary>
		/// The input is copied with ToList before Clear. Otherwise passing Suppressions itself
		/// would empty the list before it was read.
		/// </summary>
		public void SetSuppressions([NotNull] IEnumerable<Suppression> sups)
		{
			var tmp = sups.ToList();
			suppressions.Clear();
			suppressions.AddRange(tmp);
		}
	}
}
