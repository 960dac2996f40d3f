/*
 * Stored model node for a list of entity objects, built on the entity-referencing base. A private
 * container-only constructor, marked UsedImplicitly, passes the identifier "Dummy.Entity".
 */
using Zenranix.Common;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.DomainModels;
using Zenranix.Modeler.Storage;

namespace Zenranix.Modeler.DataTypes
{
	[ModelClass("DataTypes", nameof(ListType), SdkName = "DataTypes$ListType")]
	public sealed class ListType : EntityType
	{
		/// <summary>
		/// The list type is rebuilt from the current EntityId on each call.
		/// </summary>
		public override DataType ToDataType()
		{
			return DataType.List(EntityId);
		}

		public ListType(IDocumentObject container, [NotNull] EntityIdentifier entityId) : base(container, entityId)
		{
			// The base constructor has already run its own null check on this identifier before
			// this body runs.
			if ((object) entityId == null)
				throw new System.ArgumentNullException(nameof(entityId));
		}

	    // ReSharper disable once UnusedMember.Local
		[UsedImplicitly]
		private ListType(IDocumentObject container) : this(container, EntityIdentifier.FromString("Dummy.Entity"))
		{
		}

		public override string GetHelpPageName()
		{
			return "data-types";
		}
	}
}
