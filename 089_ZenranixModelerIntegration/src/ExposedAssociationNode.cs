/*
 * Tree node for an exposed association. Its wrapped ExposedAssociation serves as its member and
 * its exposed entity base. It also supplies the node's Entity and EntityId. Because the node
 * derives from ExposedEntityBaseNode, it builds and refreshes child member nodes like an entity
 * node does.
 */
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Common;
using System.Drawing;
using Zenranix.Modeler.DomainModels;
using Zenranix.Modeler.Integration;

namespace Zenranix.Modeler.Integration
{
    /// <summary>
    /// The associated entity's attributes and associations become this node's children through
    /// ExposedEntityBaseNode.
    /// </summary>
    public class ExposedAssociationNode : ExposedEntityBaseNode
    {
        /// <summary>
        /// Member
        /// </summary>
        private readonly ExposedAssociation exposedAssociation;

        protected override ExposedMember ExposedMember => exposedAssociation;

        public override ExposedEntityBase ExposedEntityBase => exposedAssociation;

        public override IEntity Entity => exposedAssociation.Entity;
        protected override EntityIdentifier EntityId => exposedAssociation.EntityId;

        public ExposedAssociationNode(ElementNode parent, ExposedAssociation element)
            : base(parent, element)
        {
            exposedAssociation = element;
        }

        public override string Name
        {
            get
            {
                // The label is the association identifier's name.
                return exposedAssociation.AssociationId.Name;
            }
        }

        public override bool IsLeaf
        {
            get
            {
                // Always false, so the node is treated as expandable even before its children are
                // built.
                return false;
            }
        }

        public override Image Image
        {
            get
            {
                return Zenranix.Modeler.Theming.Icons.Association;
            }
        }
    }
}
