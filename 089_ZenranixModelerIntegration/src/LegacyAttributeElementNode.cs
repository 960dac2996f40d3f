/*
 * Leaf tree node for an attribute element: it reports no child elements and creates no child
 * nodes.
 */
namespace Zenranix.Modeler.Integration
{
    public class LegacyAttributeElementNode(LegacyElementNode? parent, IElement element, bool isImport) : LegacyDomainModelElementNode(parent, element, isImport)
    {
        protected override IList<LegacyElementNode> CreateChildren() => [];
        
        public override IList<IElement> ChildElements => [];
    }
}
