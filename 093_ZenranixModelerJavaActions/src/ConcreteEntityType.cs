/*
 * Models a Java action type that points at one specific entity by its identifier. The identifier
 * is kept in an undo-aware field that may never hold null. It drives the model data type
 * (DataType.Object), the Java type name and the usage entry that lets references to the entity be
 * found.
 */
using System;
using Zenranix.Modeler.CodeGeneration;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.DomainModels;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Utility;
using Zenranix.Common;

namespace Zenranix.Modeler.JavaActions
{
	[UINameAttribute("Object")]
	[ModelClassAttribute("JavaActions", "ConcreteEntityType")]
	public sealed class ConcreteEntityType: EntityType, IHasUsages
	{
		public override DataType ToDataType()
		{
			return DataType.Object(EntityId);
		}

		public override string ToString()
		{
			return EntityId.ToString();
		}

		/// <summary>
		/// Without the proxy flag every entity maps to the generic IZenranixObject interface. With
		/// it, the identifier is resolved against this object and turned into that entity's
		/// qualified Java class name.
		/// </summary>
		public override string ToJavaType(bool useProxyType)
		{
			if (!useProxyType) 
				return "IZenranixObject";
			return CodeGenerationUtil.JavaQualifiedName(EntityId.Resolve(this));
		}

		public override TypeParameter GetTypeParameter()
		{
			return null;
		}

		public ConcreteEntityType(IDocumentObject container, [NotNull] EntityIdentifier entityId): base(container)
		{
			if (entityId == null)
				throw new ArgumentNullException("entityId");
			_entityId = new UndoAware<EntityIdentifier>(this, entityId);
		}
		
		[UsedImplicitlyAttribute]
		private ConcreteEntityType(IDocumentObject container): this(container, EntityIdentifier.FromString("Dummy.Entity"))
		{
		}

		private readonly UndoAware<EntityIdentifier> _entityId;

		[ModelProperty("Entity", RetentionType.Display)]
		public EntityIdentifier EntityId
		{
			get 
			{
				return _entityId.Value;
			}
			set 
			{
				if (value == null)
					throw new ArgumentNullException("value");
				_entityId.Value = value;
			}
		}

		public void CollectUsages(UsagesInfo usages)
		{
			usages.AddUsage(this, EntityId, "Entity");
		}
	}
}
