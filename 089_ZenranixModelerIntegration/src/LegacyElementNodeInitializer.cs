/*
 * Restores the checked and expanded state of an element node tree from a mapping document's
 * existing mapping elements. For each root mapping element it walks the whole tree depth-first. It
 * expands nodes whose path begins some mapping element's path and checks nodes that the mapping
 * element contains. A checked node that its own rules would reject then pulls in the nodes it
 * depends on through AutoSelectRequiredParent.
 */
using System.Linq;

namespace Zenranix.Modeler.Integration
{
    public class LegacyElementNodeInitializer
    {
        private readonly IMappingDocument mappingDocument;

        public LegacyElementNodeInitializer(IMappingDocument mappingDocument)
        {
            this.mappingDocument = mappingDocument;
        }

        public void InitChecks(LegacyElementNode rootElementNode)
        {
            foreach (var child in mappingDocument.RootMappingElements)
            {
                InitChecks(rootElementNode, child);
            }
        }

        private void InitChecks(LegacyElementNode elementNode, IMappingElement rootMappingElement)
        {
            // Expands the node when it leads toward any mapping element in this root's subtree.
            if (IsRelevantPath(rootMappingElement, elementNode.Element.Path))
            {
                elementNode.SetIsExpanded(true);
            }

            // Children are processed before the node itself is checked, so checks are set
            // bottom-up.
            foreach (var c in elementNode.Children)
            {
                InitChecks(c, rootMappingElement);
            }

            if (rootMappingElement.FindMappingElement(elementNode.Element.Path) != null)
            {
                elementNode.IsChecked = true;
                AutoSelectRequiredParent(elementNode);
            }
        }

        private bool IsRelevantPath(IMappingElement mappingElement, IElementPath path)
        {
            // True when this mapping element or any descendant has a path starting with the node's
            // path; for example, node path /Order is relevant for a mapping element at
            // /Order/Lines/Line.
            if (mappingElement.Path.StartsWith(path))
                return true;

            var parent = mappingElement as IObjectMappingElement;
            if (parent == null)
                return false;

            foreach (var child in parent.Children)
            {
                if (IsRelevantPath(child, path))
                    return true;
            }

            return false;
        }

        private void AutoSelectRequiredParent(LegacyElementNode elementNode)
        {
            // We don't want to allow you to check a child when you haven't checked the parent yet.
            // Like when you are creating a new import mapping and want to check an attribute.
            if (elementNode.CanCheck())
                return;

            // For export, an XML attribute also checks its owning element when that element is
            // among the attribute node's siblings, then fixes that element up in turn.
            var xmlElement = elementNode.Element as IXmlElement;
            if (xmlElement != null && xmlElement.IsXmlAttribute && !elementNode.IsImport)
            {
                // When selecting an XML attribute, also select its element when possible
                var parentElement = xmlElement.GetAttributeParentElement();
                var parentElementCandidate = elementNode.Siblings
                    .FirstOrDefault(s => s.Element == parentElement);
                
                if (parentElementCandidate != null)
                {
                    parentElementCandidate.IsChecked = true;
                    AutoSelectRequiredParent(parentElementCandidate);
                }
            }

            // Checks the nearest choice or inheritance element or option above the node and
            // recurses, stopping once a node passes CanCheck or no such ancestor remains.
            var choiceOrInheritanceElementNode = elementNode.GetAncestor(e => e.Element.IsChoiceOrInheritanceType || e.Element.IsChoiceOrInheritanceOptionType);

            if (choiceOrInheritanceElementNode != null)
            {
                choiceOrInheritanceElementNode.IsChecked = true;
                AutoSelectRequiredParent(choiceOrInheritanceElementNode);
            }
        }
    }
}
