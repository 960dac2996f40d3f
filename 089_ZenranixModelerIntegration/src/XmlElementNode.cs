/*
 * Tree node for one XML schema element in the element selection tree. Children are created
 * recursively from the element's cached children for object types and for choice or inheritance
 * types. XML attribute elements appear as siblings of the element they belong to. The export check
 * and uncheck rules tie each attribute to that parent sibling node. AutoCheckChildrenInternal
 * changes the checked state of attribute siblings whose current state is not allowed by CanCheck
 * or CanUncheck.
 */
using System.Linq;
using Zenranix.Modeler.Theming;
using Image = System.Drawing.Image;

namespace Zenranix.Modeler.Integration
{
    public class XmlElementNode : ElementNode
    {
        public XmlElementNode(IElement element, bool isImport)
            : base(element, isImport)
        {
        }

        public XmlElementNode(ElementNode parent, IElement element, bool isImport)
            : base(parent, element, isImport)
    {
        }

        public override Image Image
        {
            get { return Icons.XML; }
        }

        private IXmlElement XmlElement
        {
            get { return Element as IXmlElement; }
        }

        protected override void AutoCheckChildrenInternal()
        {
            if (XmlElement == null)
                return;

            // Materialised once so the Any inside the sibling filter does not re-enumerate the
            // schema for every sibling.
            var attributeElements = XmlElement.GetSiblingAttributeElements().ToList();
            foreach (ElementNode elementNode in Siblings.Where(s => attributeElements.Any(e => e == s.Element)))
            {
                if (!elementNode.IsChecked && !elementNode.CanUncheck(null))     // Auto check element if cannot be uncheck
                    elementNode.IsChecked = true;
                else if (elementNode.IsChecked && !elementNode.CanCheck(null))      // Auto uncheck element if cannot be checked
                    elementNode.IsChecked = false;
            }
        }

        protected override bool CanCheckForExportInternal(System.Collections.Generic.IList<string> messages)
        {
            // A non-empty warning marks an unsupported element, which can never be checked for
            // export.
            if (!string.IsNullOrEmpty(WarningMessage))
            {
                messages.Add("Element '" + Element.Path.ToDisplayString() +
                             "' cannot be checked, because it is not supported.");
                return false;
            }

            // Check if parent element is also checked
            ElementNode parentElementNode = GetParentElementNode();
            // An attribute cannot be checked while the element it belongs to is unchecked.
            if (parentElementNode != null && !parentElementNode.IsChecked)
            {
                messages.Add("Element '" + XmlElementPathStepUtil.ToDisplayString(Element.Path.LastStep) + "' cannot be checked, please check parent element '" + parentElementNode.Element.Path.ToDisplayString() + "' first.");
                return false;
            }

            return true;
        }

        protected override bool CanUncheckForExportInternal(System.Collections.Generic.IList<string> messages)
        {
            ElementNode parentElementNode = GetParentElementNode();
            // A required attribute, with MinOccurs above 0, stays checked as long as its parent
            // element is checked.
            if (parentElementNode != null && parentElementNode.IsChecked && Element.MinOccurs > 0)
            {
                messages.Add("Element '" + XmlElementPathStepUtil.ToDisplayString(Element.Path.LastStep) + "' cannot be unchecked, please uncheck parent element '" + parentElementNode.Element.Path.ToDisplayString() + "'.");
                return false;
            }

            return true;
        }

        protected override bool IsCheckingMinimumOccurrence()
        {
            // For an XML attribute, the path without its last step is compared with the tree
            // parent's path. Minimum-occurrence checking is turned off only when they differ,
            // meaning the attribute does not sit directly under this node's parent.
            bool isCheckingMinimumParentOccurrence = XmlElement != null && XmlElement.IsXmlAttribute && !Element.Path.Steps.Take(Element.Path.Steps.Count - 1).SequenceEqual(Parent.Element.Path.Steps);
            return !isCheckingMinimumParentOccurrence;
        }

        protected override System.Collections.Generic.IList<ElementNode> CreateChildren()
        {
            if (Element.IsValueType) // Primitive types have no children
                return new System.Collections.Generic.List<ElementNode>();

            // Errors always block children. Warnings block them only for exports, so imports can
            // still expand elements that have warnings.
            bool okay = string.IsNullOrEmpty(Element.ErrorMessage); // No errors
            if (okay && !IsImport)
                okay = string.IsNullOrEmpty(Element.WarningMessage); // No warnings

            // Object types get children only when the checks above pass.
            if (Element.IsObjectType && okay)
            {
                var childNodes = new System.Collections.Generic.List<ElementNode>();
                foreach (IElement element in Element.CachedChildren)
                {
                    System.Collections.Generic.List<ElementNode> elementNodes =new System.Collections.Generic.List<ElementNode>(){ new XmlElementNode(this, element, IsImport )}; // Recursive
                    childNodes.AddRange(elementNodes);
                }
                return childNodes;
            }

            // Choice and inheritance types get their children even when the element has errors or
            // warnings.
            if (Element.IsChoiceOrInheritanceType)
            {
                var childNodes = new System.Collections.Generic.List<ElementNode>();
                foreach (IElement element in Element.CachedChildren)
                {
                    System.Collections.Generic.List<ElementNode> elementNodes = new System.Collections.Generic.List<ElementNode>() { new XmlElementNode(this, element, IsImport) }; // Recursive
                    childNodes.AddRange(elementNodes);
                }
                return childNodes;
            }

            return new System.Collections.Generic.List<ElementNode>();
        }

        private ElementNode GetParentElementNode()
        {
            // Only XML attributes have a parent element node; for anything else this returns null.
            if (XmlElement == null || !XmlElement.IsXmlAttribute)
                return null;

            var parentElement = XmlElement.GetAttributeParentElement();

            // Searches siblings only and returns null if the parent element is not among them.
            return Siblings.FirstOrDefault(s => s.Element == parentElement);
        }

        public override bool Compare(NodeViewModel other)
        {
            // Returns false for any other node that is not an ElementNode or has no element.
            var otherElementNode = other as ElementNode;
            IElement element = otherElementNode?.Element;
            if (element == null)
                return false;

            // Primitive types have always same name
            return Element.IsObjectOrValueType && element.IsObjectOrValueType && Element.QualifiedName.Equals(element.QualifiedName);
        }
    }
}
