/*
 * Builds a node for an XML element in a check/uncheck selection tree. It derives the node's
 * children from the element's type. It also enforces the rules for XML attributes by finding,
 * among the Siblings, the node of the element that owns the attribute. That owner node decides
 * whether an attribute may be checked or unchecked, and it produces the messages explaining a
 * refusal. A separate pass forces sibling attribute nodes on or off depending on those same
 * permission checks.
 */
using System.Collections.Generic;
using System.Linq;

namespace Zenranix.Modeler.Integration;

/// <summary>
/// Represents an element node which can only be used with XML documents.
/// For example, not used for importing and exporting JSON data.
/// </summary>
public class LegacyXmlElementNode : LegacyElementNode
{
    public LegacyXmlElementNode(IElement element, bool isImport) : base(element, isImport)
    {
    }

    public LegacyXmlElementNode(LegacyElementNode parent, IElement element, bool isImport) : base(parent, element,
        isImport)
    {
    }

    private IXmlElement? XmlElement => Element as IXmlElement;

    /// <summary>
    /// Visits each sibling node whose element is one of this element's attribute elements. An
    /// unchecked sibling that may not be unchecked is switched on, and a checked sibling that may
    /// not be checked is switched off. Non-XML elements skip the pass entirely.
    /// </summary>
    protected override void AutoCheckChildrenInternal()
    {
        if (XmlElement == null)
        {
            return;
        }

        var attributeElements = XmlElement.GetSiblingAttributeElements().ToList();

        foreach (var sibling in Siblings.Where(s => attributeElements.Any(e => e == s.Element)))
        {
            if (!sibling.IsChecked && !sibling.CanUncheck(null))
            {
                // XML attribute is required, we want to check it automatically
                sibling.IsChecked = true;
            }
            else if (sibling.IsChecked && !sibling.CanCheck(null))
            {
                // XML attribute is optional but the parent is unchecked, so we want to uncheck it automatically
                sibling.IsChecked = false;
            }
        }
    }

    protected override bool CanCheckForExportInternal(IList<string> messages)
    {
        // A non-empty WarningMessage blocks checking before the parent test runs.
        if (!string.IsNullOrEmpty(WarningMessage))
        {
            messages.Add($"Element '{Element.Path.ToDisplayString()}' cannot be checked, because it is not supported.");
            return false;
        }

        var parentElementNode = GetParentElementNode();
        // Only XML attributes can have a parent node here. For any other element,
        // GetParentElementNode returns null, the pattern fails, and checking is allowed.
        if (parentElementNode is { IsChecked: false })
        {
            messages.Add(
                $"Element '{XmlElementPathStepUtil.ToDisplayString(Element.Path.LastStep)}' cannot be checked, please check parent element '{parentElementNode.Element.Path.ToDisplayString()}' first.");
            return false;
        }

        return true;
    }

    protected override bool CanUncheckForExportInternal(IList<string> messages)
    {
        var parentElementNode = GetParentElementNode();
        // Unchecking is allowed when the parent node is missing or unchecked, or when the element
        // is optional. For example, MinOccurs 1 with a checked parent is refused and a message is
        // added.
        if (parentElementNode is not { IsChecked: true } || Element.MinOccurs <= 0)
        {
            return true;
        }

        messages.Add(
            $"Element '{XmlElementPathStepUtil.ToDisplayString(Element.Path.LastStep)}' cannot be unchecked, please uncheck parent element '{parentElementNode.Element.Path.ToDisplayString()}'.");
        return false;
    }

    protected override bool IsCheckingMinimumOccurrence()
    {
        // This is true for an XML attribute whose path, minus its last step, differs from the
        // Parent node's path. Only such attributes skip the minimum-occurrence check. Because of
        // && short-circuiting, Parent is dereferenced only when the element is an XML attribute.
        var isNotChildXmlAttributeOfParent = XmlElement is { IsXmlAttribute: true } &&
                                             !Element.Path.Steps.Take(Element.Path.Steps.Count - 1)
                                                 .SequenceEqual(Parent!.Element.Path.Steps);
        return !isNotChildXmlAttributeOfParent;
    }

    protected override IList<LegacyElementNode> CreateChildren()
    {
        if (Element.IsValueType)
        {
            return new List<LegacyElementNode>();
        }

        // Despite its name, invalid is true when there is no error message. On export it also
        // requires that there be no warning message, so warnings never block children on import.
        var invalid = string.IsNullOrEmpty(Element.ErrorMessage);
        if (invalid && !IsImport)
        {
            // Only check warnings for XML export
            invalid = string.IsNullOrEmpty(Element.WarningMessage);
        }

        // Object types get one child node per cached child only when the flag holds. Otherwise
        // execution falls through to the choice check.
        if (Element.IsObjectType && invalid)
        {
            var list = new List<LegacyElementNode>();
            foreach (var element in Element.CachedChildren)
            {
                var children = new List<LegacyElementNode> { new LegacyXmlElementNode(this, element, IsImport) };
                list.AddRange(children);
            }

            return list;
        }

        // Choice or inheritance types get child nodes regardless of error or warning messages.
        if (Element.IsChoiceOrInheritanceType)
        {
            var list2 = new List<LegacyElementNode>();
            foreach (var element2 in Element.CachedChildren)
            {
                var children = new List<LegacyElementNode> { new LegacyXmlElementNode(this, element2, IsImport) };
                list2.AddRange(children);
            }

            return list2;
        }

        return new List<LegacyElementNode>();
    }

    private LegacyElementNode? GetParentElementNode()
    {
        // Returns the first sibling whose element is the attribute's owner. Returns null for
        // non-attributes, or when no sibling matches.
        if (XmlElement == null || !XmlElement.IsXmlAttribute)
        {
            return null;
        }

        var parentElement = XmlElement.GetAttributeParentElement();
        return Siblings.FirstOrDefault(s => s.Element == parentElement);
    }

    /// <summary>
    /// Two nodes match only when both elements are object or value types and their qualified names
    /// are equal.
    /// </summary>
    public override bool Compare(LegacyNodeViewModel other)
    {
        // Rejects other node kinds and element nodes whose Element is null.
        if (other is not LegacyElementNode { Element: { } otherElement })
        {
            return false;
        }

        // XML element can be compared by qualified name (namespace + name)
        return Element.IsObjectOrValueType
               && otherElement.IsObjectOrValueType
               && Element.QualifiedName.Equals(otherElement.QualifiedName);
    }
}
