using System;
using System.Collections.Generic;
using System.Linq;

namespace Zenranix.Modeler.Integration
{
    /// <summary>
    /// Node in the schema tree of a mapping or message definition. It decides whether an element may be ticked, with different
    /// rules for import and export.
    /// </summary>
    public abstract class ElementNode : CheckedNode<ElementNode>
    {
        protected ElementNode(IElement element, bool isImport) : this(null, element, isImport) { }

        protected ElementNode(ElementNode parent, IElement element, bool isImport)
            : base(parent)
        {
            Element = element;
            IsImport = isImport;
        }

        public IElement Element { get; }

        public bool IsImport { get; }

        /// <summary>
        /// Error, warning, type and nillable read Element without a null check, so these nodes need
        /// an element.
        /// </summary>
        public override string ErrorMessage => Element.ErrorMessage;

        public override string WarningMessage => Element.WarningMessage;

        public override string Name => Element?.DisplayName;

        public string Type
        {
            get { return Element.Type; }
        }

        public string Occurrence => Element?.Occurrence;

        public string ExposedName
        {
            get { return Element.ExposedName; }
            set { Element.ExposedName = value; }
        }

        public string ExposedItemName
        {
            get { return Element.ExposedItemName; }
            set { Element.ExposedItemName = value; }
        }

        public bool Nillable
        {
            get { return Element.Nillable; }
        }

        public string Namespace
        {
            // Non-object, non-value elements report an empty namespace.
            get { return !Element.IsObjectOrValueType ? string.Empty : Element.NamespaceName; }
        }

        public override bool IsLeaf
        {
            get { return Element != null && Element.IsValueType; }
        }

        public override bool CanCheck(IList<string> messages = null)
        {
            // Callers may pass no list; messages then still get collected but are dropped.
            if (messages == null)
                messages = new List<string>();

            if (!IsImport)
                return CanCheckForExport(messages);

            return CanCheckForImport(messages);
        }

        /// <summary>
        /// Whether the element tree offers the nillable check box of this node; as for data members,
        /// the root element cannot be set to nillable.
        /// </summary>
        public bool CanSetNillable(IList<string> messages = null)
        {
            if (Parent != null)
                return true;

            messages?.Add($"Root element '{Element.Path.ToDisplayString()}' cannot be set to nillable.");
            return false;
        }

        public override bool CanUncheck(IList<string> messages = null)
        {
            if (messages == null)
                messages = new List<string>();

            if (!IsImport)
                return CanUncheckForExport(messages);

            return CanUncheckForImport(messages);
        }

        private bool CanCheckForImport(IList<string> messages)
        {
            // when there is a schema error in the xml or json string, do not allow it to be checked and show the message at the top of the element detail grid
            if (!string.IsNullOrEmpty(ErrorMessage))
            {
                // Elements with schema errors can never be ticked, whatever their ancestors.
                messages.Add($"Element \'{Element.Path.ToDisplayString()}\' cannot be checked, because it is not supported.");
                return false;
            }

            if (Element.IsValueType)
            {
                // Unknown type only occurs when you are trying to map a choice with one child attribute.
                // If you use FlattenChoices, then there is no way to know what you are trying to map to, which attribute. Therefore we avoid any surprises.
                if (Element.PrimitiveType == PrimitiveType.Unknown)
                {
                    messages.Add($"Element '{Element.Path.ToDisplayString()}' cannot be checked because its type is 'Unknown'.");
                    return false;
                }

                // Nearest ancestor that is ticked, is a choice or inheritance, or repeats; the
                // checks below decide by which of these it is.
                var objectAncestor = GetAncestor(a => a.IsChecked || a.Element.IsChoiceOrInheritanceType || a.Element.IsMany);
                if (objectAncestor == null)
                {
                    messages.Add($"Element '{Element.Path.ToDisplayString()}' cannot be checked without a parent element.");
                    return false;
                }

                if (objectAncestor.Element.IsChoiceOrInheritanceType)
                {
                    string optionType = objectAncestor.Element.IsChoiceType ? "choice" : "inheritance";
                    messages.Add($"Element '{Element.Path.ToDisplayString()}' cannot be checked without a parent element which (indirectly) falls under the {optionType} element.");
                    return false;
                }

                // An attribute under a repeating element needs that element ticked first, so it
                // maps onto its list item.
                if (objectAncestor.Element.IsMany && !objectAncestor.IsChecked)
                {
                    messages.Add($"Element '{Element.Path.ToDisplayString()}' cannot be checked without selecting parent element '{objectAncestor.Element.Path.ToDisplayString()}'.");
                    return false;
                }
            }
            else if (Element.IsObjectType || Element.IsChoiceOrInheritanceType)
            {
                var objectAncestor = GetAncestor(a => a.IsChecked || a.Element.IsChoiceOrInheritanceType);
                if (objectAncestor != null && objectAncestor.Element.IsChoiceOrInheritanceType)
                {
                    // The element is not a direct option of the choice, so the option in between
                    // has to be ticked first.
                    if (!objectAncestor.CachedChildren.Contains(this))
                    {
                        var parent = GetAncestor(a => a.Parent.Equals(objectAncestor));
                        messages.Add($"Element '{XmlElementPathStepUtil.ToDisplayString(Element.Path.LastStep)}' cannot be checked, please check parent element '{parent.Element.Path.ToDisplayString()}' first.");
                        return false;
                    }
                    else if (!objectAncestor.IsChecked)
                    {
                        messages.Add($"Element '{XmlElementPathStepUtil.ToDisplayString(Element.Path.LastStep)}' cannot be checked, please check parent element '{objectAncestor.Element.Path.ToDisplayString()}' first.");
                        return false;
                    }
                }
            }

            // Subclass rules run last, only after all the shared rules have passed.
            return CanCheckForImportInternal(messages);
        }

        protected virtual bool CanCheckForImportInternal(IList<string> messages)
        {
            return true;
        }

        private bool CanCheckForExport(IList<string> messages)
        {
            // when there is a schema error in the xml or json string, do not allow it to be checked and show the message at the top of the element detail grid
            if (!string.IsNullOrEmpty(ErrorMessage))
            {
                messages.Add($"Element \'{Element.Path.ToDisplayString()}\' cannot be checked, because it is not supported.");
                return false;
            }

            // For export, every ticked node needs a ticked parent; the root needs none.
            if (Parent != null && !Parent.IsChecked)
            {
                messages.Add($"Element '{Element.Path.ToDisplayString()}' cannot be checked, please check the parent element first.");
                return false;
            }

            return CanCheckForExportInternal(messages);
        }

        protected virtual bool CanCheckForExportInternal(IList<string> messages)
        {
            return true;
        }

        private bool CanUncheckForImport(IList<string> messages)
        {
            if (Parent == null)
                return true;
            
            if (Parent.IsChecked && Parent.Element.IsChoiceOrInheritanceType)
            {
                // Siblings exclude this node, so at least one other option has to stay ticked.
                var atLeastOneSiblingIsChecked = Siblings.Any(s => s.IsChecked);
                if (!atLeastOneSiblingIsChecked)
                {
                    string optionType = Parent.Element.IsChoiceType ? "choice" : "inheritance";
                    messages.Add($"Element '{Element.Path.ToDisplayString()}' cannot be unchecked, because at least one of the {optionType} options must be checked.");
                    return false;
                }
            }

            return true;
        }

        private bool CanUncheckForExport(IList<string> messages)
        {
            // On export the top-level element can never be unticked.
            if (Parent == null)
            {
                messages.Add($"Element '{Name}' cannot be unchecked, because it is the top-level element.");
                return false;
            }

            var parentChecked = Parent.IsChecked;
            if (parentChecked && Parent.Element.IsChoiceOrInheritanceType)
            {
                var atLeastOneSiblingIsChecked = Siblings.Any(s => s.IsChecked);
                if (!atLeastOneSiblingIsChecked)
                {
                    var optionType = Parent.Element.IsChoiceType ? "choice" : "inheritance";
                    messages.Add($"Element '{Element.Path.ToDisplayString()}' cannot be unchecked, because at least one of the {optionType} options must be checked.");
                    return false;
                }
            }

            if (!CanUncheckForExportInternal(messages))
                return false;

            // Required elements under a ticked non-choice parent stay ticked while subclasses keep
            // the minimum-occurrence check on.
            if (parentChecked && !Element.IsOptional && !Parent.Element.IsChoiceOrInheritanceType && IsCheckingMinimumOccurrence())
            {
                messages.Add($"Element '{Element.Path.ToDisplayString()}' cannot be unchecked, because its minimum occurrence is larger than zero.");
                return false;
            }

            return true;
        }

        protected virtual bool CanUncheckForExportInternal(IList<string> messages)
        {
            return true;
        }

        protected virtual bool IsCheckingMinimumOccurrence()
        {
            return true;
        }

        /// <summary>
        /// Visits all nodes and ensures that the checked states are in a consistent state.
        /// In many cases, there are restrictions of when nodes can and cannot be checked.
        /// This is used when we switch between import and export, to ensure that no incompatible nodes are checked.
        /// </summary>
        private void AutoCheckChildrenForImport()
        {
            if (CachedChildren == null)
                return;

            foreach (var child in CachedChildren)
            {
                // We can't throw an exception, or there is a 'weak subscriber' exception in this event handler.
                var canToggleCheckedState = child.IsChecked ? child.CanCheck() : child.CanUncheck();
                if (!canToggleCheckedState)
                {
                    // Toggle and refresh the UI. 
                    child.IsChecked = !child.IsChecked;
                    if (child.IsChecked)
                        child.SetIsExpanded(true);
                }

                // Recursion goes on after the flip, so deeper nodes are checked against the
                // fixed-up parent.
                child.AutoCheckChildrenForImport();
            }
        }

        protected override void AutoCheckChildren(bool value, Stack<NodeViewModel> seenNodes, IList<string> messages)
        {
            // The subclass hook runs before either the import or the export handling.
            AutoCheckChildrenInternal();
            if (IsImport)
            {
                AutoCheckChildrenForImport();
            }
            else
            {
                base.AutoCheckChildren(value, seenNodes, messages);
            }
        }

        protected virtual void AutoCheckChildrenInternal()
        {

        }

        public override bool Equals(object obj)
        {
            var node = obj as ElementNode;
            // Equality and hash codes both rest on Element.Path, so they stay consistent.
            return node != null && object.Equals(Element.Path, node.Element.Path);
        }

        public override bool RefersToSameSource(NodeViewModel other)
        {
            var otherElement = (other as ElementNode)?.Element;
            return Element.RefersToSameSource(otherElement);
        }

        public override int GetHashCode()
        {
            return Element.Path.GetHashCode();
        }

        public override string DebuggerDisplay => base.DebuggerDisplay + $" Type=\"{Type}\" Occurrence=\"{Occurrence}\" Nillable=\"{Nillable}\" Namespace=\"{Namespace}\" Path=\"{Element.Path.ToDisplayString()}\"";
    }
}
