/*
 * Base node for domain-model elements. It exposes their child elements and treats two nodes as
 * equal when their elements' full paths match.
 */
namespace Zenranix.Modeler.Integration
{
    public abstract class LegacyDomainModelElementNode(LegacyElementNode? parent, IElement element, bool isImport) : LegacyElementNode(parent, element, isImport)
    {
        public abstract IList<IElement> ChildElements { get; }

        public override bool Compare(LegacyNodeViewModel other)
        {
            if (other is not LegacyDomainModelElementNode { Element: { } otherElement })
            {
                return false;
            }
            // A null path on both sides also counts as a match.
            return this.Element?.Path?.FullPath == otherElement.Path?.FullPath;
        }
    }
}
