/*
 * Builds the child nodes of an entity node, making one attribute node for each attribute element
 * among the entity's cached children.
 */
using System.Collections.Generic;
using System.Linq;

namespace Zenranix.Modeler.Integration
{
    public static class EntityElementNodeFactory
    {
        public static IList<ElementNode> CreateChildren(EntityElementNode entityElementNode)
        {
            // OfType drops children that are not attributes, and each new node takes the parent's
            // IsImport flag.
            return entityElementNode.EntityElement.CachedChildren
                .OfType<AttributeElement>()
                .Select(c => (ElementNode)new AttributeElementNode(entityElementNode, c, entityElementNode.IsImport))
                .ToList();
        }
    }
}
