/*
 * Tree node for an association element. Its child nodes are built from the element's lazily filled
 * CachedChildren, so creating them triggers the element's child build.
 */
namespace Zenranix.Modeler.Integration
{
    public class LegacyAssociationElementNode(LegacyElementNode? parent, AssociationElement element, bool isImport) : LegacyDomainModelElementNode(parent, element, isImport)
    {
        private readonly AssociationElement associationElement = element;

        protected override IList<LegacyElementNode> CreateChildren()
        {
            return LegacyDomainModelElementNodeFactory.CreateChildren(this);
        }
        public override IList<IElement> ChildElements => associationElement.CachedChildren;
    }
}
