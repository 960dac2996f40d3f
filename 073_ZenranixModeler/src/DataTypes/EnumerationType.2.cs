/*
 * Stored model node for an enumeration data type, holding the enumeration identifier in an
 * undo-aware field. ToDataType builds its value from that identifier, and CollectUsages reports it
 * under the label "Enumeration". A null identifier is refused both in the constructor and in the
 * setter. A private constructor that takes only a container, marked UsedImplicitly, supplies the
 * fixed identifier "Dummy.Enumeration".
 */
using Zenranix.Common;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Enumerations;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.DataTypes
{
	[ModelClass("DataTypes", nameof(EnumerationType), SdkName = "DataTypes$EnumerationType")]
	public sealed class EnumerationType : DataTypeStorage, IHasUsages
	{
		/// <summary>
		/// Undo-aware holder for the referenced enumeration, bound to this node.
		/// </summary>
		private readonly UndoAware<EnumerationIdentifier> _enumerationId;

		/// <summary>
		/// The value is built from the current identifier on each call, so changing EnumerationId
		/// changes the result.
		/// </summary>
		public override DataType ToDataType()
		{
			return DataType.FromEnumerationId(EnumerationId);
		}

		public EnumerationType(IDocumentObject container, [NotNull] EnumerationIdentifier enumerationId) : base(container)
		{
			// Casting to object forces a reference null check that ignores any overloaded ==
			// operator.
			if ((object) enumerationId == null)
				throw new System.ArgumentNullException(nameof(enumerationId));
			this._enumerationId = new UndoAware<EnumerationIdentifier>(this, enumerationId, false);
		}

		// ReSharper disable once UnusedMember.Local
		[UsedImplicitly]
		private EnumerationType(IDocumentObject container): this(container, EnumerationIdentifier.FromString("Dummy.Enumeration"))
		{
		}

		[ModelProperty("Enumeration", RetentionType.Always, IsPublic = true, SdkName = "enumeration")]
		public EnumerationIdentifier EnumerationId
		{
			get
			{
				return this._enumerationId.Value;
			}
			// The setter rejects null in the same way as the constructor, so the stored identifier
			// is never null.
			set
			{
				if ((object) value == null)
					throw new System.ArgumentNullException(nameof(value));
				this._enumerationId.Value = value;
			}
		}

		/// <summary>
		/// The explicit interface method wraps the callback in UsagesInfo and forwards it to the
		/// public overload.
		/// </summary>
		void IHasUsages.CollectUsages(AddUsageCallback addUsage) => CollectUsages(new UsagesInfo(addUsage));
		public void CollectUsages(UsagesInfo usages)
		{
			usages.AddUsage(this, EnumerationId, "Enumeration");
		}

		public override string GetHelpPageName()
		{
			return "data-types";
		}
	}
}
