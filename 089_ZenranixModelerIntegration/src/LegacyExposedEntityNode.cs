/*
 * The root tree node wraps an ExposedEntity with no parent node. Its name, entity, identifier and
 * entity base all come from that wrapped entity.
 */
using Zenranix.Modeler.DomainModels;

namespace Zenranix.Modeler.Integration
{
    public class LegacyExposedEntityNode : LegacyExposedEntityBaseNode
    {
        public ExposedEntity ExposedEntity { get; }
        protected override ExposedMember ExposedMember => ExposedEntity;

        /// <summary>
        /// Passes a null parent to the base, which makes this the top of the node tree.
        /// </summary>
        public LegacyExposedEntityNode(ExposedEntity exposedEntity) : base(null, exposedEntity)
        {
            ExposedEntity = exposedEntity;
        }

        public override string Name => ExposedEntity.EntityId.Name;

        public override IEntity Entity => ExposedEntity.Entity;
        protected override EntityIdentifier EntityId => ExposedEntity.EntityId;
        public override ExposedEntityBase ExposedEntityBase => ExposedEntity;

    }
}
