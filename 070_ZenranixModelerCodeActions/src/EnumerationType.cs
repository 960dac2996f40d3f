/*
 * Describes a code-action type whose value belongs to one enumeration, with the enumeration
 * identifier kept in undo-tracked storage. Unlike the entity and primitive types, it derives
 * directly from MxType. ToDataType, ToString and CollectUsages all read the current EnumerationId,
 * so renaming or repointing it changes all three consistently.
 */
using System;
using Zenranix.Common;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Enumerations;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Undo;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.CodeActions
{
	/// <summary>
	/// A value of one enumeration.
	/// </summary>
	[UIName("Enumeration")]
	[ModelClass("CodeActions", "EnumerationType", SdkName = "CodeActions$EnumerationType", OldQualifiedNames = new[] { "JavaActions$EnumerationType" })]
	public sealed class EnumerationType : MxType, IHasUsages
	{
		// Wrapped in UndoAware so that changes made through the EnumerationId setter are undoable.
		private readonly UndoAware<EnumerationIdentifier> _enumerationId;

		public EnumerationType(IDocumentObject container, [NotNull] EnumerationIdentifier enumerationId) : base(container)
		{
			if (enumerationId == null)
				throw new ArgumentNullException(nameof(enumerationId));
			_enumerationId = new UndoAware<EnumerationIdentifier>(this, enumerationId);
		}

		// Goes through the public constructor with a fixed identifier, so the non-null rule on
		// EnumerationId holds from the start.
		[UsedImplicitly]
		private EnumerationType(IDocumentObject container) : this(container, NamedDocumentIdentifier<EnumerationIdentifier, IEnumeration>.FromString("Dummy.Enumeration"))
		{
		}

		[ModelProperty("Enumeration", RetentionType.Display, SdkName = "enumeration", IsPublic = true)]
		public EnumerationIdentifier EnumerationId
		{
			get => _enumerationId.Value;
			set => _enumerationId.Value = value ?? throw new ArgumentNullException(nameof(value));
		}

		public override DataType ToDataType()
		{
			return DataType.FromEnumerationId(EnumerationId);
		}

		// There is no type parameter, because the enumeration is fixed.
		public override TypeParameter GetTypeParameter()
		{
			return null;
		}

		public override string ToString()
		{
			// For example, an enumeration MyModule.Colors displays as "Enumeration
			// MyModule.Colors", assuming the identifier's ToString gives the qualified name.
			return string.Format("Enumeration {0}", EnumerationId);
		}

		public void CollectUsages(AddUsageCallback addUsage)
		{
			// Registers the enumeration as a usage under the "Enumeration" label.
			addUsage(this, EnumerationId, "Enumeration");
		}
	}
}
