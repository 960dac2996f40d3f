/*
 * Builds a checkable tree of schema elements from which the user picks elements. A node builds its
 * children the first time Children is read while it is expanded, then caches them. Object-type
 * child elements are not shown themselves; their descendants take their place. Checking a node
 * also checks its parent and the children it must keep, while unchecking clears the loaded
 * children. When validation is on, an uncheck is refused if CanUncheck fails. SchemaTreeViewModel
 * lists either one given root node or one new node per element of a schema.
 */
using System.Collections.Generic;
using Zenranix.Modeler.Integration.XmlSchemas;

namespace Zenranix.Modeler.Integration
{
    using System.Linq;
    using Zenranix.Modeler.Utility;
    using System;
    using System.Diagnostics;

    [DebuggerDisplay("SchemaNode {Element.Path} Checked={IsChecked}")]
    public class SchemaNodeViewModel
    {
        private bool isChecked;
        /// <summary>
        /// Stays null until the children are first built. AreChildrenKnown and UncheckChildren both
        /// tell "not loaded yet" apart from "loaded and empty" by this null.
        /// </summary>
        private List<SchemaNodeViewModel> children;
        private bool isExpanded;

        /// <summary>
        /// Null only for a root node, which CanUncheck always refuses to uncheck.
        /// </summary>
        private SchemaNodeViewModel Parent { get; set; }
        public Element Element { get; private set; }

        public SchemaNodeViewModel(Element element)
            : this(null, element)
        { }

        /// <summary>
        /// Both flags default to true, but a child copies its parent's values at construction.
        /// Changing a parent's flags afterwards does not reach children that already exist.
        /// </summary>
        public SchemaNodeViewModel(SchemaNodeViewModel parent, Element element)
        {
            Parent = parent;
            Element = element;

            AllowAutoInheritanceCheck = true;
            AllowValidation = true;
            if(parent != null)
            {
                AllowAutoInheritanceCheck = parent.AllowAutoInheritanceCheck;
                AllowValidation = parent.AllowValidation;
            }
        }

        public bool AllowAutoInheritanceCheck { get; set; }

        public bool AllowValidation { get; set; }

        public string Occurrence
        {
            get
            {
                return Element.Occurrence;
            }
        }

        public bool Nillable
        {
            get
            {
                return Element.Nillable;
            }
        }

        public string Type
        {
            get
            {
                // Non-value elements show an empty type.
                if (!Element.IsValueType)
                    return String.Empty;

                return Element.XmlPrimitiveType.ToString();
            }
        }

        public string Namespace
        {
            get
            {
                if (!Element.IsObjectOrValueType)
                    return String.Empty;

                return Element.NamespaceName;
            }
        }

        public bool IsExpanded
        {
            get
            {
                return this.isExpanded;
            }
            set
            {
                // The event fires only on an actual change, so setting the same value twice raises
                // nothing.
                if (value != this.isExpanded)
                {
                    this.isExpanded = value;
                    this.RaiseOnSetIsExpanded(value);
                }
            }
        }

        public event Action<bool> OnSetIsExpanded;

        private void RaiseOnSetIsExpanded(bool value)
        {
            if (this.OnSetIsExpanded != null)
            {
                this.OnSetIsExpanded(value);
            }
        }

        public string Name
        {
            get
            {
                if (Element == null)
                {
                    return String.Empty;
                }

                string name = Element.LocalName;

                switch (Element.Type)
                {
                    case ElementType.Choice:
                        name = "choice";
                        break;
                    case ElementType.Object:
                        // An object element shows its type in brackets. For example, local name
                        // "order" with type name "OrderType" gives "order [OrderType]".
                        if (!Element.Path.LastStep.QualifiedTypeName.IsEmpty)
                        {
                            name = string.Format("{0} [{1}]", Element.LocalName, Element.Path.LastStep.QualifiedTypeName.Name);
                        }
                        break;
                    case ElementType.Value:
                        if (Element.IsXmlAttribute)
                        {
                            // An attribute is prefixed with the element name from the
                            // second-to-last path step. For example, attribute "id" on "item"
                            // shows as "item.id", which needs a path of at least two steps.
                            name = string.Format("{0}.{1}", Element.Path.Steps[Element.Path.Steps.Count - 2].QualifiedElementName.Name, Element.LocalName);
                        }
                        break;
                }

                return name;
            }
        }

        public IList<SchemaNodeViewModel> Children
        {
            get
            {
                // This empty list is new on each read and not cached, so children stays null until
                // the node is expanded.
                if (!IsExpanded)
                {
                    // If this node is not expanded, always return an empty list (there are no children)
                    return new List<SchemaNodeViewModel>();
                }

                if (children != null)
                {
                    return children;
                }

                children = new List<SchemaNodeViewModel>();

                switch (Element.Type)
                {
                    case ElementType.Choice:
                        foreach (Element childElement in Element.Children)
                        {
                            children.AddRange(this.GetSchemaTreeNodes(childElement));
                        }
                        break;

                    case ElementType.Object:
                        // Object children are listed only for imports or export-supported schema
                        // types. Otherwise an empty list is cached and kept, even on later reads.
                        if (Element.IsImport || Element.SchemaType.SupportedByExport)
                        {
                            foreach (Element childElement in Element.Children)
                            {
                                IEnumerable<SchemaNodeViewModel> schemaNodes = GetSchemaTreeNodes(childElement);
                                children.AddRange(schemaNodes);
                            }
                        }
                        break;
                }
                return children;
            }
        }

        private IEnumerable<SchemaNodeViewModel> GetSchemaTreeNodes(Element childElement)
        {
            var schemaTreeNodes = new List<SchemaNodeViewModel>();

            // Object-type elements are replaced by their descendants, recursively. Any other
            // element type becomes a node with this node as its parent.
            if (childElement.Type == ElementType.Object)
            {
                foreach (Element element in childElement.Children)
                {
                    IEnumerable<SchemaNodeViewModel> choiceChildren = GetSchemaTreeNodes(element);
                    schemaTreeNodes.AddRange(choiceChildren);
                }
            }
            else
            {
                var node = new SchemaNodeViewModel(this, childElement);
                schemaTreeNodes.Add(node);
            }
            return schemaTreeNodes;
        }

        public bool IsChecked
        {
            get
            {
                return isChecked;
            }

            set
            {
                // Returning early on an unchanged value ends the back-and-forth between a parent
                // and its children. A parent that checks an already checked child goes no further.
                if (isChecked == value)
                {
                    return;
                }

                SetIsChecked(value);
            }
        }

        private void SetIsChecked(bool value)
        {
            // Only unchecking is validated, and checking always proceeds. A refused uncheck leaves
            // isChecked as it was and only logs the reason.
            if(!value && !ValidateIsChecked())
                return;

            isChecked = value;

            // Checking climbs to the parent first and then handles the children. Unchecking never
            // touches the parent.
            if (isChecked)
                HandleCheckParent();
            HandleCheckUncheckChildren();
        }

        private bool ValidateIsChecked()
        {
            if(!AllowValidation)
                return true;

            Result result = CanUncheck();
            if(result.Failed)
                Log.Info("This element cannot be unchecked, because {0}", result.ErrorMessage);
            return result.Successful;
        }

        //NB: make sure this method returns consistent values, ie if node X is uncheckable, then X.Children should also be uncheckable
        public Result CanUncheck()
        {
            if (Parent == null)
            {
                return Result.Failure("it is the top-level element.");
            }

            // Looks for a checked sibling whose path begins with all of this element's steps, that
            // is, something nested under this element but placed beside it in the tree.
            SchemaNodeViewModel checkedAttribute = Siblings.FirstOrDefault(sibling => 
            {
                var thisElementSteps = Element.Path.Steps;
                return sibling.IsChecked  && thisElementSteps.SequenceEqual(sibling.Element.Path.Steps.Take(thisElementSteps.Count));
            });
            if (checkedAttribute != null)
            {
                return Result.Failure("one of its attributes ({0}) is checked.", checkedAttribute.Element.QualifiedName);
            }

            // With the parent unchecked, nothing else is required, so the uncheck is allowed.
            if (!Parent.IsChecked)
            {
                return Result.Success();
            }

            if (Element.MinOccurs == 0)
                return Result.Success();

            if (Element.Container.Type == ElementType.Object || Element.Container.Type == ElementType.Choice)
            {
                // Under an object or choice container, a required element can be unchecked only
                // while another sibling is checked. For example, with siblings A and B both
                // checked, A may be unchecked, but afterwards B may not.
                return Result.Conditional(Siblings.Any(sibling => sibling.IsChecked), "at least one of its parent's children must be checked.");
            }

            // Any container type not caught above must be an attribute container, and there a
            // required element always refuses to be unchecked.
            Debug.Assert(Element.Container.Type == ElementType.Attribute);
            return Result.Failure("it occurs at least once.");
        }

        private void HandleCheckUncheckChildren()
        {
            if(!AllowAutoInheritanceCheck)
                return;

            if (isChecked)
                CheckChildren();
            else
                UncheckChildren();
        }

        /// <summary>
        /// Goes through the Children property, so a collapsed node unchecks nothing even when its
        /// children are cached.
        /// </summary>
        private void UncheckChildren()
        {
            // Don't touch the children if they weren't loaded yet, because we are not supposed to expand them ourselves
            if (children == null)
                return;

            foreach (var child in Children)
            {
                child.IsChecked = false;
            }
        }

        private void CheckChildren()
        {
            // With this node now checked, a child with MinOccurs 0 passes CanUncheck and stays
            // unchecked, so only required children get checked. Reading Children here can build
            // them if this node is expanded.
            foreach (var child in Children.Where(c => c.CanUncheck().Failed))
            {
                child.IsChecked = true;
            }
        }

        private void HandleCheckParent()
        {
            if (Parent == null || !AllowAutoInheritanceCheck)
                return;
            Parent.IsChecked = true;
        }

        private IEnumerable<SchemaNodeViewModel> Siblings
        {
            get
            {
                // Reads Parent.Children, so when the parent is collapsed the node has no siblings
                // here.
                return Parent.Children.Where(schemaTreeNode => !ReferenceEquals(this, schemaTreeNode));
            }
        }

        internal bool AreChildrenKnown
        {
            get
            {
                return children != null;
            }
        }

        #region convenience methods used by the view

        public bool IsLeaf()
        {
            return Element != null && Element.IsValueType;
        }

        /// <summary>
        /// Sets this node first, which may already cascade through the auto-check rules, then
        /// recurses into the current Children. Collapsed nodes contribute no children.
        /// </summary>
        public void CheckAll(bool check)
        {
            IsChecked = check;
            foreach (var child in Children)
            {
                child.CheckAll(check);
            }
        }

        public void ExpandRecursively(bool compareElements)
        {
            // Stops at a node that matches an ancestor, so a schema type that contains itself is
            // not expanded forever. With compareElements, matching uses qualified names; otherwise
            // it uses Equals, which compares Name and Namespace.
            if(EqualsAncestor(compareElements))
                return;                

            if (!IsExpanded)
                IsExpanded = true;

            foreach (var child in Children)
            {
                child.ExpandRecursively(compareElements);
            }
        }

        private bool EqualsAncestor(bool compareElements)
        {
            SchemaNodeViewModel p = Parent;
            while (p != null)
            {
                if (compareElements)
                {
                    if (p.CompareElements(this))
                        return true;
                }
                else
                {
                    if (p.Equals(this))
                        return true;
                }
                p = p.Parent;
            }
            return false;
        }

        private bool CompareElements(SchemaNodeViewModel other)
        {
            Element e1 = Element;
            Element e2 = other.Element;
            // Only object or value elements can match, and choice elements never compare equal
            // this way.
            return e1.IsObjectOrValueType
                   && e2.IsObjectOrValueType
                   && e1.QualifiedName.Equals(e2.QualifiedName);
        }

        /// <summary>
        /// Walks the tree depth-first and returns the first problem message, or an empty string
        /// when all checked nodes are valid. inObject becomes true once this node or any ancestor
        /// is checked.
        /// </summary>
        public string ValidateTickedNodes(bool inObject)
        {
            if (IsChecked && Element.IsValueType)
            {
                if (!inObject)
                    return string.Format("An object element containing '{0}' must be checked.", Element.Path);

                if (Element.IsMany)
                    return string.Format("Value element '{0}' is not supported, because its maximum occurrence is greater than one.", Element.Path);

                // inObject is true only when some ancestor is checked, so this upward walk always
                // stops. Any unchecked ancestor with IsMany along the way is reported as an error.
                SchemaNodeViewModel p = Parent;
                while (!p.IsChecked)
                {
                    Element element = p.Element;
                    if (element.IsMany)
                        return string.Format("Object element '{0}' cannot be skipped, because its maximum occurrence is greater than one.", element.Path);
                    p = p.Parent;
                }
            }

            foreach (SchemaNodeViewModel child in Children)
            {
                string result = child.ValidateTickedNodes(inObject || IsChecked);
                if (!string.IsNullOrEmpty(result))
                    return result;
            }
            return string.Empty;
        }

        public override bool Equals(object obj)
        {
            var other = obj as SchemaNodeViewModel;
            if(other == null)
                return false;
            // Equality compares the displayed Name and Namespace, not the Element. Two nodes for
            // the same element in different places are equal, and GetHashCode uses the same two
            // values.
            return object.Equals(Name, other.Name) && object.Equals(Namespace, other.Namespace);
        }
        public override int GetHashCode()
        {
            return Name.GetHashCode() ^ Namespace.GetHashCode();
        }

        #endregion
    }

    public class SchemaTreeViewModel
    {
        /// <summary>
        /// Exactly one of these two fields is set, depending on which constructor ran. RootNode is
        /// null when the tree is built from a schema.
        /// </summary>
        private readonly Schema schema;
        private readonly SchemaNodeViewModel rootNode;

        public SchemaTreeViewModel(SchemaNodeViewModel rootNode)
        {
            this.rootNode = rootNode;
        }
        public SchemaTreeViewModel(Schema schema)
        {
            this.schema = schema;
        }

        public SchemaNodeViewModel RootNode
        {
            get
            {
                return rootNode;
            }
        }

        public IEnumerable<SchemaNodeViewModel> Children
        {
            get
            {
                var nodes = new List<SchemaNodeViewModel>();

                // Without a schema, the list holds only the given root node. With a schema, new
                // nodes are created on each read, so their check and expand state is not kept
                // between reads.
                if(schema == null)
                {
                    nodes.Add(rootNode);
                    return nodes;
                }

                foreach (SchemaElement element in schema.Elements)
                {
                    var schemaTreeElement = new Element(element, false);
                    nodes.Add(new SchemaNodeViewModel(schemaTreeElement));
                }
                return nodes;
            }
        }
    }
}
