/*
 * Stored model node for a single entity object, built on the entity-referencing base. A private
 * container-only constructor, marked UsedImplicitly, passes the identifier "Dummy.Entity".
 */
using Zenranix.Common;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.DomainModels;
using Zenranix.Modeler.Storage;

namespace Zenranix.Modeler.DataTypes
{
	[ModelClass("DataTypes", nameof(ObjectType), SdkName = "DataTypes$ObjectType")]
	public sealed class ObjectType : EntityType
	{
		/// <summary>
		/// The object type is rebuilt from the current EntityId on each call.
		/// </summary>
		public override DataType ToDataType()
		{
			return DataType.Object(EntityId);
		}

		public ObjectType(IDocumentObject container, [NotNull] EntityIdentifier entityId) : base(container, entityId)
		{
			// The base constructor has already run its own null check on this identifier before
			// this body runs.
			if ((object) entityId == null)
				throw new System.ArgumentNullException(nameof(entityId));
		}

		// ReSharper disable once UnusedMember.Local
		[UsedImplicitly]
		private ObjectType(IDocumentObject container) : this(container, EntityIdentifier.FromString("Dummy.Entity"))
		{
		}

		public override string GetHelpPageName()
		{
			return "data-types";
		}
	}
}
