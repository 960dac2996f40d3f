/*
 * Describes a code-action type whose value is an object of one named entity, with undo-tracked
 * storage of the entity identifier. ToDataType, ToString and CollectUsages all read the current
 * EntityId, so changing it updates the data type, the display text and the reported usage
 * together.
 */
using System;
using Zenranix.Common;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.DomainModels;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Undo;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.CodeActions
{
	/// <summary>
	/// An object of one fixed entity.
	/// </summary>
	[UIName("Object")]
	[ModelClass("CodeActions", "ConcreteEntityType", SdkName = "CodeActions$ConcreteEntityType", OldQualifiedNames = new[] { "JavaActions$ConcreteEntityType" })]
	public sealed class ConcreteEntityType : EntityType, IHasUsages
	{
		// Wrapped in UndoAware so that assignments through EntityId are recorded against this
		// object and can be undone.
		private readonly UndoAware<EntityIdentifier> _entityId;

		public ConcreteEntityType(IDocumentObject container, [NotNull] EntityIdentifier entityId) : base(container)
		{
			if (entityId == null)
				throw new ArgumentNullException(nameof(entityId));
			_entityId = new UndoAware<EntityIdentifier>(this, entityId);
		}

		// Passes a fixed identifier through the public constructor, so EntityId is never null even
		// when this constructor is used.
		[UsedImplicitly]
		private ConcreteEntityType(IDocumentObject container) : this(container, EntityIdentifier.FromString("Dummy.Entity"))
		{
		}

		[ModelProperty("Entity", RetentionType.Display, SdkName = "entity", IsPublic = true)]
		public EntityIdentifier EntityId
		{
			get => _entityId.Value;
			set => _entityId.Value = value ?? throw new ArgumentNullException(nameof(value));
		}

		public override DataType ToDataType()
		{
			return DataType.Object(EntityId);
		}

		// This type names one concrete entity and carries no type parameter.
		public override TypeParameter GetTypeParameter()
		{
			return null;
		}

		public override string ToString()
		{
			return EntityId.ToString();
		}

		// Reports the entity as a usage under the "Entity" label.
		public void CollectUsages(AddUsageCallback addUsage)
		{
			addUsage(this, EntityId, "Entity");
		}
	}
}
