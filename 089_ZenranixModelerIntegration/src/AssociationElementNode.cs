/*
 * Tree node for an association element in the domain-model tree. It shows the association icon and
 * lists the association's cached children as its child elements. Child nodes come from the shared
 * factory, which keeps only attribute and association children.
 */
using System.Collections.Generic;
using System.Drawing;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.DomainModels;
using Zenranix.Modeler.Integration;

namespace Zenranix.Modeler.Integration
{
    public class AssociationElementNode : DomainModelElementNode
    {
        private readonly AssociationElement associationElement;

        public AssociationElementNode(ElementNode parent, AssociationElement element, bool isImport)
            : base(parent, element, isImport)
        {
            associationElement = element;
        }

        public override Image Image => Theming.Icons.Association;

        /// <summary>
        /// The shared factory passes this node's import flag down to each child node it creates.
        /// </summary>
        protected override IList<ElementNode> CreateChildren() => DomainModelElementNodeFactory.CreateChildren(this);

        public override IList<IElement> ChildElements => associationElement.CachedChildren;
    }
}
