/*
 * One association hop inside an IndirectEntityRef, made of the association followed and the entity
 * it reaches. ToPath converts it to an EntityPathStep with the same two identifiers. The
 * constructor and both private setters reject null, so a step always holds two values, and the
 * implicitly used constructor starts from placeholders. CollectUsages reports the association and
 * the destination entity, each under its own label.
 */
using Zenranix.Modeler.Common;
using Zenranix.Modeler.DomainModels.Paths;
using Zenranix.Modeler.Storage;
using System;
using Zenranix.Common;

namespace Zenranix.Modeler.DomainModels.Refs
{
	[ModelClass("DomainModels", "EntityRefStep", SdkName = "DomainModels$EntityRefStep")]
	public sealed class EntityRefStep : DocumentObject<IndirectEntityRef>, IHasUsages
	{
		private AssociationIdentifier associationId;

		private EntityIdentifier destinationEntityId;

		public EntityPathStep ToPath()
		{
			return new EntityPathStep(AssociationId, DestinationEntityId);
		}

		/// <summary>
		/// associationId is checked before destinationEntityId, so when both are null the exception
		/// names associationId.
		/// </summary>
		public EntityRefStep(IndirectEntityRef container, [NotNull] AssociationIdentifier associationId, [NotNull] EntityIdentifier destinationEntityId)
			: base(container)
		{
			if (associationId == null)
			{
				throw new ArgumentNullException(nameof(associationId));
			}

			if (destinationEntityId == null)
			{
				throw new ArgumentNullException(nameof(destinationEntityId));
			}

			this.associationId = associationId;
			this.destinationEntityId = destinationEntityId;
		}

		/// <summary>
		/// Used implicitly. The placeholders satisfy the constructor's null checks.
		/// </summary>
		[UsedImplicitly]
		private EntityRefStep(IndirectEntityRef container)
			: this(container,
				AssociationIdentifier.FromString("Dummy.Association"),
				EntityIdentifier.FromString("Dummy.Entity"))
		{
		}

		[ModelProperty("Association", RetentionType.SERIALIZED, SdkName="association")]
		public AssociationIdentifier AssociationId
		{
			get
			{
				return associationId;
			}
			private set
			{
				if (value == null)
				{
					throw new ArgumentNullException(nameof(value));
				}
				associationId = value;
			}
		}

		[ModelProperty("DestinationEntity", RetentionType.SERIALIZED, SdkName="destinationEntity")]
		public EntityIdentifier DestinationEntityId
		{
			get
			{
				return destinationEntityId;
			}
			private set
			{
				if (value == null)
				{
					throw new ArgumentNullException(nameof(value));
				}
				destinationEntityId = value;
			}
		}
		
		public void CollectUsages(AddUsageCallback addUsage)
		{
			addUsage(this, AssociationId, "Association", null, null, true);
			addUsage(this, DestinationEntityId, "Destination entity", null, null, true);
		}
	}
}
