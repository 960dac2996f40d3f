/*
 * Builds the child nodes of an entity-base tree node. First, one checked node is made per exposed
 * attribute or association already in the model's Children, in their stored order. Then unchecked
 * nodes are appended for the entity's remaining attributes and then its remaining associations,
 * and each of those new exposed members is also added to the model's Children.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Zenranix.Modeler.DomainModels;

namespace Zenranix.Modeler.Integration
{
    public static class LegacyExposedEntityBaseNodeFactory
    {
        public static IList<LegacyElementNode> CreateChildren(LegacyExposedEntityBaseNode exposedElementNode)
        {
            var nodes = new List<LegacyElementNode>();

            var entity = exposedElementNode.Entity;
            // When the entity is null, both pending lists start empty; ToList gives a mutable copy
            // to remove matches from.
            var localAttributes = (entity?.GetAttributes(true, true, true))?.ToList() ?? new List<IAttr>();
            var localAssociations = entity?.GetAssociations(true, AssociationDirection.Both, AllowedAssociationType.All, false, false) ?? new List<IAssociation>();

            foreach (var child in exposedElementNode.ExposedEntityBase.Children)
            {
                if (child is ExposedAttribute childAttribute)
                {
                    // An existing child gets a checked node even when no matching attribute is
                    // found; a match only removes that attribute from the pending list so it is
                    // not added again.
                    var attribute = localAttributes.FirstOrDefault(a => a == childAttribute.Attribute);
                    nodes.Add(new LegacyExposedAttributeNode(exposedElementNode, childAttribute){ IsChecked = true });
                    if (attribute != null)
                    {
                        localAttributes.Remove(attribute);
                    }
                }

                if (child is ExposedAssociation childAssociation)
                {
                    var association = localAssociations.FirstOrDefault(a => a == childAssociation.Association);
                    // Existing associations are also shown expanded.
                    nodes.Add(new LegacyExposedAssociationNode(exposedElementNode, childAssociation){IsChecked = true, IsExpanded = true});
                    if (association != null)
                    {
                        localAssociations.Remove(association);
                    }
                }
            }

            // Attributes come before associations; only items that matched no existing child
            // remain here.
            nodes.AddRange(localAttributes.Select(attr => CreateAttributeNode(exposedElementNode, attr)));
            nodes.AddRange(localAssociations.Select(assoc => CreateAssociationNode(exposedElementNode, assoc)));

            return nodes;
        }

        private static LegacyExposedAttributeNode CreateAttributeNode(LegacyExposedEntityBaseNode exposedElementNode, IAttr attribute)
        {
            var exposedAttribute = new ExposedAttribute(exposedElementNode.ExposedEntityBase, attribute);
            // Besides creating a node, this adds a new exposed attribute to the model's Children.
            exposedElementNode.ExposedEntityBase.Children.Add(exposedAttribute);
            return new LegacyExposedAttributeNode(exposedElementNode, exposedAttribute) { IsChecked = false };
        }

        private static LegacyExposedAssociationNode CreateAssociationNode(LegacyExposedEntityBaseNode exposedElementNode, IAssociation association)
        {
            var exposedAssociation = new ExposedAssociation(exposedElementNode.ExposedEntityBase, association);
            // Adds a new exposed association to the model's Children in the same way as for
            // attributes.
            exposedElementNode.ExposedEntityBase.Children.Add(exposedAssociation);
            return new LegacyExposedAssociationNode(exposedElementNode, exposedAssociation) { IsChecked = false };
        }
    }
}
