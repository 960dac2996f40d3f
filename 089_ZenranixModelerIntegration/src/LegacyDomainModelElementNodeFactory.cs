/*
 * Turns a node's child elements into child nodes, one for each attribute or association element.
 * Each child node takes the parent's import flag.
 */
namespace Zenranix.Modeler.Integration
{
    public static class LegacyDomainModelElementNodeFactory
    {
        public static IList<LegacyElementNode> CreateChildren(LegacyDomainModelElementNode domainModelElementLegacyNode)
        {
            return domainModelElementLegacyNode.ChildElements.Select(childElement => CreateChild(domainModelElementLegacyNode, childElement)).Where(m => m != null).ToList();
        }

        private static LegacyElementNode? CreateChild(LegacyElementNode parent, IElement childElement)
        {
            if (childElement is AttributeElement attributeElement)
            {
                return new LegacyAttributeElementNode(parent, attributeElement, parent.IsImport);
            }
            if (childElement is AssociationElement associationElement)
            {
                return new LegacyAssociationElementNode(parent, associationElement, parent.IsImport);
            }
            // Any other element type gets no node here and is filtered out by CreateChildren. This
            // includes entity elements, since both matched classes are sealed.
            return null;
        }
    }
}
