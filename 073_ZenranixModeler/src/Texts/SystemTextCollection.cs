using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Utility;
using Zenranix.Common;
using Zenranix.Common.Util;
using DIContainer = Zenranix.Modeler.Utility.DIContainer;

namespace Zenranix.Modeler.Texts {
	[ModelClass("Texts", "SystemTextCollection", SdkName = "Texts$SystemTextCollection")]
	public sealed class SystemTextCollection : ProjectDocument, ICheckable {
		public static IDictionary<String, SystemTextInfo> AllSystemTexts { get; }

		/// <summary>
		/// Built once per process from every ISystemTextProvider and read-only afterwards. A
		/// duplicate key throws from Dictionary.Add, which surfaces as a
		/// TypeInitializationException on first use of this type.
		/// </summary>
		static SystemTextCollection() {
			var systemTextInfos = new Dictionary<String, SystemTextInfo>();
			foreach (ISystemTextProvider provider in DIContainer.ServiceLocator.ObsoleteResolveAll<ISystemTextProvider>()) {
				provider.RegisterTexts((k, v) => systemTextInfos.Add(k, v));
			}

			AllSystemTexts = new ReadOnlyDictionary<String, SystemTextInfo>(systemTextInfos);
		}

		/// <summary>
		/// Returns null when no text has the key. If keys are duplicated, the first match wins.
		/// </summary>
		public Text FindByKey(String internalKey) => this.SystemTexts.FirstOrDefault(text => text.InternalKey == internalKey)?.TextText;

		/// <summary>Checks for the need of Texts$SystemTextCollection fixes.</summary>
		/// <returns>True when fixes need to be applied, false if no fixes are required.</returns>
		public bool SystemTextsFixNeeded() {
			return this.FixSystemTexts(dryRun: true);
		}

		/// <summary>Applies Texts$SystemTextCollection fixes.</summary>
		public void ApplySystemTextsFix() {
			this.FixSystemTexts(dryRun: false);
		}

		/// <summary>
		/// With dryRun set, this only reports whether texts are missing or surplus. A real run
		/// always returns false.
		/// </summary>
		private bool FixSystemTexts(bool dryRun) {
			// ToArray takes both snapshots before SystemTexts is changed, so the lazy queries
			// never enumerate the list while AddRange or RemoveMany modify it.
			KeyValuePair<string, SystemTextInfo>[] missingTexts =
				AllSystemTexts
				.Where(text => this.SystemTexts.All(systemText => systemText.InternalKey != text.Key))
				.ToArray();
			// Several stored texts with the same registered key are neither added nor removed
			// here.
			var discoveredSurplusTexts =
				this.SystemTexts
				.Where(text => !AllSystemTexts.ContainsKey(text.InternalKey))
				.ToArray();

			if (dryRun) {
				return missingTexts.Any() || discoveredSurplusTexts.Any();
			}

			// Create missing texts
			this.SystemTexts.AddRange(missingTexts.Select(text => CreateDeterministicSystemText(text.Key, text.Value)));

			// Remove surplus texts
			this.SystemTexts.RemoveMany(discoveredSurplusTexts);

			return false;
		}

		/// <summary>
		/// Creates a SystemText with ID set deterministicly based on the internal key.
		/// This ensures that the ID is only created once for each (SystemText,
		/// Text) pair.
		/// </summary>
		private SystemText CreateDeterministicSystemText(string internalKey, SystemTextInfo systemTextInfo) {
			var systemText = new SystemText(this, internalKey, systemTextInfo);
			// IDs are derived rather than random, so the same collection and key always give the
			// same IDs. The chain is collection ID plus key for the SystemText, then plus "Text"
			// for the Text, then plus the language code for each item.
			systemText.ID = GuidUtil.Create(this.ID, internalKey);
			Text text = systemText.TextText;
			text.ID = GuidUtil.Create(systemText.ID, "Text");
			// First throws if the item is absent, so this depends on the constructor having set
			// both nl_NL and en_US.
			text.Items.First(t => t.LanguageCode == "nl_NL").ID
				= GuidUtil.Create(text.ID, "nl_NL");
			text.Items.First(t => t.LanguageCode == "en_US").ID
				= GuidUtil.Create(text.ID, "en_US");
			return systemText;
		}

		/// <summary>
		/// Checks all system texts in the collection.
		/// </summary>
		/// <param name="problems"></param>
		public void Check(IProblems problems) {
			foreach (SystemText systemText in this.SystemTexts) {
				systemText.Check(problems);
			}
		}

		/// <summary>
		/// Returns all system texts that are available on the client side to the user
		/// </summary>
		public IEnumerable<SystemText> GetClientSystemTexts() {
			// Every key registered by CoreSystemTextProvider starts with this prefix, so none of
			// those texts is returned.
			return this.SystemTexts.Where(systemText => !systemText.InternalKey.StartsWith("zenranix.platform"));
		}

		public SystemTextCollection(IProject container) : base(container) {
			this.systemTexts = new List<SystemText>();
		}

		#region ModelProperties

		private readonly IList<SystemText> systemTexts;
		[ModelProperty("SystemTexts", RetentionType.Essential, SdkName = "systemTexts")]
		public IList<SystemText> SystemTexts {
			get { return this.systemTexts; }
		}

		#endregion

		public override string GetHelpPageName() => "system-texts";
	}
}
