/*
 * Abstract base for data types that refer to an entity. It keeps the entity identifier in an
 * UndoAware field and reports it as a usage. Null is rejected in both the constructor and the
 * setter, so EntityId is never null.
 */
using System;

using Zenranix.Common;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.DomainModels;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Undo;

namespace Zenranix.Modeler.DataTypes
{
    [ModelClass(Container = "DataTypes", ShortName = "EntityType", SdkName = "DataTypes$EntityType")]
    public abstract class EntityType : DataTypeStorage, IHasUsages
    {
        private readonly UndoAware<EntityIdentifier> _entityId;

        protected EntityType(IDocumentObject container, [NotNull] EntityIdentifier entityId) : base(container)
        {
            if (entityId == null)
            {
                throw new ArgumentNullException("entityId");
            }
            _entityId = new UndoAware<EntityIdentifier>(this, entityId, false);
        }

        [ModelProperty(Container = "Entity", Retention = RetentionType.Full, SdkName = "entity", IsPublic = true)]
        public EntityIdentifier EntityId
        {
            get
            {
                return _entityId.Value;
            }

            set
            {
                // Same null rule as the constructor, so derived types can rely on a non-null
                // EntityId.
                if (value == null)
                {
                    throw new ArgumentNullException("value");
                }
                _entityId.Value = value;
            }
        }

        /// <summary>
        /// Registers one usage of EntityId named "Entity"; it is virtual so derived types can
        /// report more.
        /// </summary>
        public virtual void CollectUsages(AddUsageCallback addUsage)
        {
            addUsage(this, EntityId, "Entity", null, null, true, false);
        }

        public override string GetHelpPageName()
        {
            return "data-types";
        }
    }
}
