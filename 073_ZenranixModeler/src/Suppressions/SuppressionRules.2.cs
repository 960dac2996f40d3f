/*
 * Per-project user settings for suppressions: the app store warning switch, whether suppression
 * info is shown (on by default), and the rule list, which is serialized through its private field.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Zenranix.Common;
using Zenranix.Modeler.ProjectUserSettings;
using Zenranix.Modeler.Utility;
using Newtonsoft.Json;

namespace Zenranix.Modeler.Suppressions
{
	public class SuppressionRules : ProjectUserSettingsPartBase<SuppressionRules>
	{
		[JsonProperty]
		public bool SuppressAppStoreWarnings { get; set; }

		[JsonProperty]
		public bool ShowSuppressionInfo { get; set; } = true;

		[JsonIgnore]
		public IEnumerable<Suppression> Suppressions => suppressions.AsReadOnly();

		[JsonProperty]
		private readonly List<Suppression> suppressions = new List<Suppression>();

		[JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
		public int? SerializationVersion
		{
			get;
			set;
		}

		/// <summary>
		/// The input is copied to a list before Clear, so a sequence built from Suppressions still
		/// works; SuppressionRulesChanged fires after the swap.
		/// </summary>
		public void SetSuppressions([NotNull] IEnumerable<Suppression> sups)
		{
			List<Suppression> newSuppressions = sups.ToList();
			this.suppressions.Clear();
			this.suppressions.AddRange(newSuppressions);
			this.SuppressionRulesChanged?.Invoke();
		}

		public event Action SuppressionRulesChanged;
	}
}
