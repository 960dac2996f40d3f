/*
 * An abstract base for members exposed in a message definition. It keeps an undo-aware original
 * name, documentation and example, and declares the contract subclasses implement: refresh,
 * existence checks, schema generation, consistency and path lookup. ExternalName and
 * ExternalItemName wrap ExposedName and ExposedItemName and substitute the subclass defaults for
 * empty input. CollectWarnings checks that the names are valid and detects duplicate external
 * names among earlier siblings.
 */
using Zenranix.Common;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.DomainModels;
using Zenranix.Modeler.Integration.JsonSchema;
using Zenranix.Modeler.JavaActions;
using Zenranix.Modeler.Microflows;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Undo;
using Microsoft.OpenApi.Models;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Integration {
	[ModelClass("MessageDefinitions", "ExposedMember", SdkName = "MessageDefinitions$ExposedMember")]
	public abstract class ExposedMember : Element {
		public const string DEFAULT_ORIGINAL_NAME = "";
		public const string DEFAULT_DOCUMENTATION = "";
		public const string DEFAULT_EXAMPLE = "";

		private readonly UndoAware<string> _originalName;
		private readonly UndoAware<string> _documentation;
		private readonly UndoAware<string> _example;

		public abstract void Refresh();
		public abstract bool ReferenceExists { get; }
		public abstract bool BelongsToContainer { get; }

		public abstract string DefaultExternalName { get; }
		public abstract JSchema JSchema(JsonSchemaVersion version);
		public abstract OpenApiSchema OpenApiSchema { get; }

		public abstract string DefaultExternalItemName { get; }

		public abstract string DefaultOriginalName { get; }
		public abstract bool IsConsistent(IList<ProblemDescription> messages = null);

		public abstract Element CreateElement(IElement container);

		/// <summary>
		/// Null when the container is not an ExposedEntityBase, for example for a top-level member.
		/// </summary>
		protected ExposedEntityBase ExposedEntityBase => Container as ExposedEntityBase;

		public string ExternalName {
			get => ExposedName;
			// A null or empty value stores DefaultExternalName instead of blank text.
			set => ExposedName = string.IsNullOrEmpty(value) ? DefaultExternalName : value;
		}

		public string ExternalItemName {
			get => ExposedItemName;
			set {
				ExposedItemName = string.IsNullOrEmpty(value) ? DefaultExternalItemName : value;
				// Changing the item name also overwrites OriginalName with DefaultOriginalName, so
				// any custom OriginalName set before this is lost.
				OriginalName = DefaultOriginalName;
			}
		}

		/// <summary>
		/// These are the container's children before this one, up to the first that Compare
		/// matches; the sequence is empty when there is no entity-base container.
		/// </summary>
		protected IEnumerable<ExposedMember> PreviousSiblings => ExposedEntityBase?.Children.TakeWhile(c => !Compare(c)).Cast<ExposedMember>() ?? Enumerable.Empty<ExposedMember>();

		public virtual bool CollectWarnings(IList<ProblemDescription> messages = null) {
			bool result = true;
			// Duplicates are checked only against earlier siblings. Example: if siblings A then B
			// both expose "id", A passes and only B is reported, naming A.
			if (!string.IsNullOrEmpty(ExposedName)) {
				if (!ExternalNameValidation.IsValidExternalName(ExposedName)) {
					messages?.Add(ProblemDescriptions.CE6555__IS_NOT_A_VALID_EXTERNAL_NAME(ExposedName));
					result = false;
				} else {
					var other = PreviousSiblings.FirstOrDefault(sibling => sibling.ExposedName == ExposedName);
					if (other is not null) {
						messages?.Add(ProblemDescriptions.CE6556__HAS_EXTERNAL_NAME_BUT_HAS_SAME_EXTERNAL_NAME(DisplayName, ExposedName, other.DisplayName));
						result = false;
					}
				}
			}

			// The item name is checked for validity only, not for duplicates.
			if (!string.IsNullOrEmpty(ExposedItemName) && !ExternalNameValidation.IsValidExternalName(ExposedItemName)) {
				messages?.Add(ProblemDescriptions.CE6557__IS_NOT_A_VALID_EXTERNAL_SINGLE_ITEM_NAME(ExposedItemName));
				result = false;
			}
			return result;
		}
		public abstract ExposedMember FindExposedMember(IElementPath path);

		/// <summary>
		/// The path is built recursively: each ExposedMember ancestor adds its name step first,
		/// then this member appends its DefaultOriginalName as the last step.
		/// </summary>
		public virtual IElementPath CreatePath() => ((Container as ExposedMember)?.CreatePath() ?? new ElementPath()).AddNameStep(DefaultOriginalName);
		protected ExposedMember(IDocumentObject container)
			: base(container) {
			// All three properties start as the empty-string constants declared above.
			this._originalName = new UndoAware<string>(this, DEFAULT_ORIGINAL_NAME, false);
			this._documentation = new UndoAware<string>(this, DEFAULT_DOCUMENTATION, false);
			this._example = new UndoAware<string>(this, DEFAULT_EXAMPLE, false);
		}

		[ModelProperty("OriginalName", RetentionType.Required, SdkName = "originalName")]
		public string OriginalName {
			get => this._originalName.Value;
			set => this._originalName.Value = value;
		}

		[ModelProperty("Documentation", RetentionType.Optional, SdkName = "documentation")]
		public string Documentation {
			get => this._documentation.Value;
			set => this._documentation.Value = value;
		}

		[ModelProperty("Example", RetentionType.Optional, SdkName = "example")]
		public string Example {
			get => this._example.Value;
			set => this._example.Value = value;
		}
	}
}
