/*
 * Stored reference to a single entity with no association steps. Its destination is the entity
 * itself, and ToPath wraps the identifier in a root entity path. The constructor and the private
 * setter keep the identifier non-null, the implicitly used constructor starts from a placeholder,
 * and CollectUsages reports the entity as a usage.
 */
using System;
using Zenranix.Common;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.DomainModels.Paths;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.DomainModels.Refs
{
	[UINameAttribute("Entity")]
	[ModelClass("DomainModels", "DirectEntityRef", SdkName = "DomainModels$DirectEntityRef")]
	public sealed class DirectEntityRef : EntityRef, IHasUsages
	{
		private EntityIdentifier entityId;

		public override EntityIdentifier DestinationEntityId => EntityId;

		public override EntityPath ToPath()
		{
			return new RootEntityPath(EntityId);
		}

		public DirectEntityRef(IDocumentObject container, [NotNull] EntityIdentifier entityId)
			: base(container)
		{
			if (entityId == null)
			{
				throw new ArgumentNullException(nameof(entityId));
			}

			this.entityId = entityId;
		}

		[UsedImplicitly]
		private DirectEntityRef(IDocumentObject container)
			: this(container, EntityIdentifier.FromString("Dummy.Entity"))
		{
		}

		[ModelProperty("Entity", RetentionType.SERIALIZED, SdkName="entity")]
		public EntityIdentifier EntityId
		{
			get
			{
				return entityId;
			}
			private set
			{
				if (value == null)
				{
					throw new ArgumentNullException(nameof(value));
				}
				entityId = value;
			}
		}
		
		public void CollectUsages(AddUsageCallback addUsage)
		{
			addUsage(this, EntityId, "Entity", null, null, true);
		}
	}
}
