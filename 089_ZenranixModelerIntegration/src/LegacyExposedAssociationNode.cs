/*
 * A tree node wraps an ExposedAssociation and treats it as an entity base, so the entity,
 * identifier and children come from the association's target entity, while the displayed name
 * comes from the association identifier.
 */
using Zenranix.Modeler.DomainModels;

namespace Zenranix.Modeler.Integration
{
    public class LegacyExposedAssociationNode : LegacyExposedEntityBaseNode
    {
        private readonly ExposedAssociation exposedAssociation;

        protected override ExposedMember ExposedMember => exposedAssociation;

        /// <summary>
        /// The association itself serves as the entity base whose Children the node factory reads
        /// and extends.
        /// </summary>
        public override ExposedEntityBase ExposedEntityBase => exposedAssociation;

        public override IEntity Entity => exposedAssociation.Entity;

        protected override EntityIdentifier EntityId => exposedAssociation.EntityId;
        
        public LegacyExposedAssociationNode(LegacyElementNode parent, ExposedAssociation element) : base(parent, element)
        {
            exposedAssociation = element;
        }

        public override string Name => exposedAssociation.AssociationId.Name;

        /// <summary>
        /// Never a leaf, because the associated entity's attributes and associations appear beneath
        /// it.
        /// </summary>
        public override bool IsLeaf => false;
    }
}
