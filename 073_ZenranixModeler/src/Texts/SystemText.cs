/*
 * Model object for one system text. It pairs an internal key with a localizable Text and looks up
 * its static SystemTextInfo by that key. It uses that info to validate itself and to build its
 * description. New instances get their English and Dutch defaults from the info, and CollectTexts
 * hands the Text to translation gathering.
 */
using System;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Internationalization;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Undo;
using Zenranix.Modeler.Utility;
using Zenranix.Common;
using Zenranix.Common.Util;

namespace Zenranix.Modeler.Texts {
	[SelectableElement]
	[ModelClass("Texts", "SystemText", SdkName = "Texts$SystemText")]
	public sealed class SystemText : DocumentObject<SystemTextCollection>, IDescribable, IHasTexts {
		/// <summary>
		/// Cached lookup result, filled the first time SystemTextInfo is read.
		/// </summary>
		private SystemTextInfo systemTextInfo;

		public const string DEFAULT_KEY = "";

		public SystemText(SystemTextCollection container, string internalKey, SystemTextInfo info) : this(container, internalKey) {
			// Only en_US and nl_NL are seeded. SystemTextCollection.CreateDeterministicSystemText
			// later finds items for exactly these two codes with First, which throws if either is
			// absent.
			UndoManager.JustDo(this, () => {
				this.textText.Set("en_US", info.English);
				this.textText.Set("nl_NL", info.Dutch);
			});
		}

		/// <summary>
		/// The dictionary indexer throws KeyNotFoundException when the key has no registered info,
		/// as for a surplus text that the collection's fix has not yet removed.
		/// </summary>
		public SystemTextInfo SystemTextInfo => this.systemTextInfo ?? (this.systemTextInfo = SystemTextCollection.AllSystemTexts[key]);

		public String CurrentText {
			get { return textText.CurrentText; }
			set { UndoManager.PropDo(this, "text", () => textText.CurrentText = value); }
		}

		internal void Check(IProblems problems) {
			this.textText.WarningIfEmpty(problems, this, SystemText.DEFAULT_KEY, "Empty system text for item {0} in category {1}", this.SystemTextInfo.Item, this.SystemTextInfo.Category);
			// The placeholder check is given the info's parameter count, for example 1 for a text
			// with one parameter name.
			TextTemplateUtil.CheckPlaceHolders(this.GetProject(), problems, this, TextText, this.SystemTextInfo.Parameters.Length);
		}

		LocalizableString IDescribable.GetCustomDescription(DescriptionType descriptionType) {
			LocalizableString description = LocalizableDescription.Type(this.GetType());

			// This relies on the enum order. Instance and above add the item and category, and only
			// Detailed appends the text cut to 25 characters.
			if (descriptionType >= DescriptionType.Instance) {
				description = description.Concat($": {this.SystemTextInfo.Item} [{this.SystemTextInfo.Category}]");
			}

			if (descriptionType == DescriptionType.Detailed) {
				description = description.Concat(" \"" + StringUtil.TruncateWithEllipsis(this.textText.CurrentText, 25) + "\"");
			}
			return description;
		}

		private SystemText(SystemTextCollection container, string key) : base(container) {
			this.textText = new Text(this);
			this.key = key;
		}

		[UsedImplicitly]
		private SystemText(SystemTextCollection container) : this(container, SystemText.DEFAULT_KEY) { }

		#region ModelProperties

		private Text textText;
		[ModelProperty("Text", RetentionType.Essential, SdkName = "text")]
		public Text TextText {
			get { return this.textText; }
			private set {
				// Rejects null and points the new Text back at this object as its container.
				if (value == null)
					throw new ArgumentNullException(nameof(value));
				this.textText = value;
				value.Container = this;
			}
		}

		private string key;
		[ModelProperty("InternalKey", RetentionType.Essential, SdkName = "key")]
		public string InternalKey {
			get { return this.key; }
			private set { this.key = value; }
		}

		#endregion

		public void CollectTexts(TextOccurrences occurrences) {
			if (this.TextText != null) {
				occurrences.AddOccurrence(this, this.TextText);
			}
		}

		public override string GetHelpPageName() => "system-texts";
	}
}
