/*
 * Builds and synchronises the child nodes of an exposed entity or association. CreateChildren
 * first makes a checked node for each member the exposed entity already holds. It then adds an
 * unchecked node for each remaining attribute and association of the underlying entity, inherited
 * ones included, and appends those new members to the exposed entity's Children. Refresh later
 * walks the cached child nodes and puts checked members into Children and takes unchecked ones
 * out, refreshing checked nodes first.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.DomainModels;

namespace Zenranix.Modeler.Integration
{
    public static class ExposedEntityBaseNodeFactory
    {
        public static IList<ElementNode> CreateChildren(ExposedEntityBaseNode exposedElementNode)
        {
            List<ElementNode> nodes = new List<ElementNode>();

            IEntity entity = exposedElementNode.Entity;
            // A null entity yields empty lists, so only members already exposed get nodes.
            List<IAttr> allAttributes = entity?.GetAttributes(includeInherited: true).ToList() ?? new List<IAttr>();
            List<IAssociation> allAssociations = entity?.GetAssociations(includeInherited: true, direction: AssociationDirection.Both, allowedTypes: AllowedAssociationType.All) ?? new List<IAssociation>();

            var children = exposedElementNode.ExposedEntityBase.Children;
            foreach (IElement child in children)
            {
                ExposedAttribute childAttribute = child as ExposedAttribute;
                if (childAttribute != null)
                {
                    // The match is by ==, and a matched attribute is removed from the list so it
                    // does not also get an unchecked node below. An exposed attribute no longer on
                    // the entity still gets a checked node.
                    IAttr childAttr = allAttributes.FirstOrDefault(a => a == childAttribute.Attribute);
                    nodes.Add(new ExposedAttributeNode(parent: exposedElementNode, element: childAttribute) { IsChecked = true });
                    if (childAttr != null)
                    {
                        allAttributes.Remove(childAttr);
                    }
                }

                ExposedAssociation childAssociation = child as ExposedAssociation;
                if (childAssociation != null)
                {
                    IAssociation childAssoc = allAssociations.FirstOrDefault(a => a == childAssociation.Association);
                    // Existing associations also start expanded, unlike existing attributes.
                    nodes.Add(new ExposedAssociationNode(parent: exposedElementNode, element: childAssociation) { IsChecked = true, IsExpanded = true });
                    if (childAssoc != null)
                    {
                        allAssociations.Remove(childAssoc);
                    }
                }
            }

            // New nodes follow all existing members, with attributes placed before associations.
            nodes.AddRange(allAttributes.Select(attr => CreateAttributeNode(exposedElementNode, attr)));
            nodes.AddRange(allAssociations.Select(assoc => CreateAssociationNode(exposedElementNode, assoc)));

            return nodes;
        }

        private static ExposedAttributeNode CreateAttributeNode(ExposedEntityBaseNode exposedElementNode, IAttr attribute)
        {
            ExposedAttribute exposedMember = ExposedAttributeFactory.Create(exposedElementNode.ExposedEntityBase, attribute);
            // The unchecked member enters Children at once. A later Refresh removes it again
            // unless its node has been checked by then.
            exposedElementNode.ExposedEntityBase.Children.Add(exposedMember);

            return new ExposedAttributeNode(parent: exposedElementNode, element: exposedMember) { IsChecked = false };
        }

        private static ExposedAssociationNode CreateAssociationNode(ExposedEntityBaseNode exposedElementNode, IAssociation association)
        {
            ExposedAssociation exposedMember = ExposedAssociationFactory.Create(exposedElementNode.ExposedEntityBase, association);
            exposedElementNode.ExposedEntityBase.Children.Add(exposedMember);

            return new ExposedAssociationNode(parent: exposedElementNode, element: exposedMember) { IsChecked = false };
        }
    }

    public abstract class ExposedEntityBaseNode : ExposedMemberNode
    {
        public abstract IEntity Entity { get; }
        protected abstract EntityIdentifier EntityId { get; }
        public abstract ExposedEntityBase ExposedEntityBase { get; }

        protected ExposedEntityBaseNode(ElementNode parent, ExposedEntityBase element)
            : base(parent, element)
        {}

        protected override IList<ElementNode> CreateChildren()
        {
            return ExposedEntityBaseNodeFactory.CreateChildren(this);
        }

        public override void Refresh()
        {
            // Each cached child is cast to ExposedMemberNode; both node types CreateChildren
            // builds derive from it.
            foreach (var node in CachedChildren)
            {
                var exposedMemberNode = (ExposedMemberNode)node;
                // The existing member is found through the element's own Compare, not by
                // reference.
                var existingMember = ExposedEntityBase.Children
                    .FirstOrDefault(m => m.Compare(exposedMemberNode.Element));

                // Checked children refresh first, so a nested association node syncs its own
                // members before this level decides on it.
                if (exposedMemberNode.IsChecked) exposedMemberNode.Refresh();

                // For example, a node checked after its member was removed is added back, and an
                // unchecked node whose member is present is removed. Otherwise Children is left
                // unchanged.
                if (exposedMemberNode.IsChecked && existingMember == null)
                {
                    ExposedEntityBase.Children.Add(exposedMemberNode.Element);
                }
                if (!exposedMemberNode.IsChecked && existingMember != null)
                {
                    ExposedEntityBase.Children.Remove(existingMember);
                }
            }
        }

        public override bool Compare(NodeViewModel other)
        {
            var otherExposedEntity = other as ExposedEntityBaseNode;
            // Only the entity identifier is compared, so an entity node and an association node
            // with the same EntityId compare equal.
            return otherExposedEntity != null && otherExposedEntity.EntityId == EntityId;
        }
    }
}
