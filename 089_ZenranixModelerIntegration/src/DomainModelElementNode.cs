/*
 * Base class and factory for domain-model tree nodes. Each concrete node supplies its
 * ChildElements, and DomainModelElementNodeFactory turns those elements into child nodes. The
 * factory keeps only attributes and associations and passes the parent's import flag to each
 * child. Two nodes compare equal when their elements have the same full path.
 */
using System.Collections.Generic;
using System.Linq;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Integration;

namespace Zenranix.Modeler.Integration
{
    public abstract class DomainModelElementNode : ElementNode
    {
        protected DomainModelElementNode(ElementNode parent, IElement element, bool isImport)
            : base(parent, element, isImport)
        {}

        public abstract IList<IElement> ChildElements { get; }

        public override bool Compare(NodeViewModel other)
        {
            var otherElement = (other as DomainModelElementNode)?.Element;
            if (otherElement == null)
            {
                // A null or non-domain-model node never matches.
                return false;
            }
            // When neither element has a path, null == null makes the nodes compare equal.
            return Element?.Path?.FullPath == otherElement.Path?.FullPath;
        }
    }

    public static class DomainModelElementNodeFactory
    {
        public static IList<ElementNode> CreateChildren(DomainModelElementNode domainModelElementNode)
        {
            // CreateChild returns null for unsupported element kinds, and those results are
            // dropped, so the list can be shorter than ChildElements.
            return domainModelElementNode.ChildElements
                .Select(childElement => CreateChild(domainModelElementNode, childElement))
                .Where(m => m != null)
                .ToList();
        }

        private static ElementNode CreateChild(ElementNode parent, IElement childElement)
        {
            // The attribute check runs first, so an element matching both types becomes an
            // attribute node.
            var attributeElement = childElement as AttributeElement;
            if (attributeElement != null)
            {
                return new AttributeElementNode(parent: parent, element: attributeElement, isImport: parent.IsImport);
            }

            var associationElement = childElement as AssociationElement;
            if (associationElement != null)
            {
                return new AssociationElementNode(parent: parent, element: associationElement, isImport: parent.IsImport);
            }

            return null;
        }
    }
}
