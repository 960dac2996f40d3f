/*
 * Builds the children of an exposed-entity node. Attributes that are already exposed come first
 * and are checked. Each remaining attribute of the entity follows unchecked, wrapped in a newly
 * created exposed attribute.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Zenranix.Modeler.DomainModels;

namespace Zenranix.Modeler.Integration
{
    public static class ExposedEntityNodeFactory
    {
        public static IList<ElementNode> CreateChildren(ExposedEntityNode exposedElementNode)
        {
            var children = new List<ElementNode>();
            var entity = exposedElementNode.Entity ?? null as IEntity;
            // A null entity or attribute list becomes an empty list, so only exposed children are
            // returned.
            var attributes = entity?.GetAttributes(true, true, true)?.ToList() ?? new List<IAttr>();

            // Add exposed children
            foreach (var childAttribute in exposedElementNode.ExposedEntity.Children.OfType<ExposedAttribute>().ToList())
            {
                // Matching uses ==, and an exposed attribute that has no match is still added.
                var attribute = attributes.FirstOrDefault(a => a == childAttribute.Attribute);

                children.Add(new ExposedAttributeNode(exposedElementNode, childAttribute) { IsChecked = true });

                if (attribute != null)
                {
                    // Removing the match stops the second loop from adding it again unchecked.
                    attributes.Remove(attribute);
                }
            }

            // Add non-exposed children
            foreach (var attribute in attributes)
            {
                var newChildAttribute = ExposedAttributeFactory.Create(exposedElementNode.ExposedEntity, attribute);

                children.Add(new ExposedAttributeNode(exposedElementNode, newChildAttribute) { IsChecked = false });
            }

            return children;
        }
    }
}
