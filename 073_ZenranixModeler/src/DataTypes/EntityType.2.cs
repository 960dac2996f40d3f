/*
 * Abstract base for the data type nodes that refer to an entity. It keeps the entity identifier in
 * an undo-aware field, refuses null, and reports the identifier as a usage labelled "Entity".
 */
using Zenranix.Common;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.DomainModels;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.DataTypes
{
	[ModelClass("DataTypes", nameof(EntityType), SdkName = "DataTypes$EntityType")]
	public abstract class EntityType : DataTypeStorage, IHasUsages
	{
		/// <summary>
		/// The identifier is wrapped in an UndoAware bound to this node, so reads and writes go
		/// through that wrapper.
		/// </summary>
		private readonly UndoAware<EntityIdentifier> _entityId;

		protected EntityType(IDocumentObject container, [NotNull] EntityIdentifier entityId) : base(container)
		{
			// Casting to object makes this a plain reference null check, skipping any == operator
			// the identifier type defines.
			if ((object)entityId == null)
				throw new System.ArgumentNullException(nameof(entityId));
			this._entityId = new UndoAware<EntityIdentifier>(this, entityId, false);
		}

		[ModelProperty("Entity", RetentionType.Always, IsPublic = true, SdkName = "entity")]
		public EntityIdentifier EntityId
		{
			get
			{
				return this._entityId.Value;
			}
			set
			{
				if ((object)value == null)
					throw new System.ArgumentNullException(nameof(value));
				this._entityId.Value = value;
			}
		}

		/// <summary>
		/// The explicit interface method wraps the callback in UsagesInfo and forwards it to the
		/// virtual overload, which subclasses can extend.
		/// </summary>
		void IHasUsages.CollectUsages(AddUsageCallback addUsage) => CollectUsages(new UsagesInfo(addUsage));
		public virtual void CollectUsages(UsagesInfo usages)
		{
			usages.AddUsage(this, this.EntityId, "Entity");
		}

		public override string GetHelpPageName()
		{
			return "data-types";
		}
	}
}
