/*
 * Leaf node for an attribute element in the domain-model tree: it shows the attribute icon and
 * reports empty child node and child element lists, so the tree never descends below an attribute.
 */
using System.Collections.Generic;
using System.Drawing;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.DomainModels;
using Zenranix.Modeler.Integration;

namespace Zenranix.Modeler.Integration
{
    public class AttributeElementNode : DomainModelElementNode
    {
        public AttributeElementNode(ElementNode parent, IElement element, bool isImport)
            : base(parent, element, isImport)
        {}

        public override Image Image => Theming.Icons.Attribute;

        protected override IList<ElementNode> CreateChildren() => new List<ElementNode>();

        public override IList<IElement> ChildElements => new List<IElement>();
    }
}
