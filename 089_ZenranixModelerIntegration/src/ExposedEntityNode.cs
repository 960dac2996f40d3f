/*
 * Root tree node for an exposed entity. It has no parent and is named after the entity identifier.
 * It draws the entity's dynamic image when the entity provides one. Child building and refreshing
 * are inherited from ExposedEntityBaseNode.
 */
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Common;
using System.Drawing;
using Zenranix.Modeler.DomainModels;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Integration
{
    public class ExposedEntityNode : ExposedEntityBaseNode
    {
        public ExposedEntity ExposedEntity { get; }

        protected override ExposedMember ExposedMember => ExposedEntity;

        public ExposedEntityNode(ExposedEntity exposedEntity)
            : base(null, exposedEntity)
        {
            ExposedEntity = exposedEntity;
        }

        public override string Name => ExposedEntity.EntityId.Name;

        public override IEntity Entity => ExposedEntity.Entity;
        protected override EntityIdentifier EntityId => ExposedEntity.EntityId;
        public override ExposedEntityBase ExposedEntityBase => ExposedEntity;

        public override Image Image
        {
            get
            {
                var associatedImageProvider = Entity as IDynamicImageProvider;
                // Returns null when Entity is null or does not implement IDynamicImageProvider.
                return associatedImageProvider?.Image;
            }
        }
    }
}
