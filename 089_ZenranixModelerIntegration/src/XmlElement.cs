/*
 * A model element for one node of an XML schema mapping, tied to the schema type it shows and the
 * declared type it came from, and flagged as attribute or text content. Its children are built
 * lazily: the first read of CachedChildren asks XmlElementFactory for them according to
 * ElementType and keeps the result. AddChild fills the list directly and marks it as built, so the
 * factory is never run for it afterwards. It also links attribute elements to the element that
 * owns them, by comparing path steps.
 */
namespace Zenranix.Modeler.Integration
{
    using System.Collections.Generic;
    using System.Diagnostics;
    using System.Linq;
    using Zenranix.Modeler.Microflows;
    using Zenranix.Modeler.Storage;
    using Zenranix.Modeler.Utility;

    [DebuggerDisplay("{DebuggerDisplay, nq}")]
    [ModelClass("XmlSchemas", "XmlElement", SdkName = "XmlSchemas$XmlElement")]
    public sealed class XmlElement : Element, IXmlElement
    {
        /// <summary>
        /// True once Children is final, set by the first CachedChildren read or by AddChild.
        /// </summary>
        private bool childrenCreated;

        public ISchemaType SourceSchemaType { get; set; }
        public ISchemaType SchemaType { get; set; }
        public bool IsXmlAttribute { get; set; }
        public bool IsContent { get; set; }

        public override string DisplayName
        {
            get
            {
                // The last step is the attribute itself, so the second-to-last step supplies the
                // owning element's name, joined to LocalName with a dot; this needs at least two
                // steps.
                if (this.IsValueType && this.IsXmlAttribute)
                {
                    // instead of '@' use the parent name
                    return this.Path?.Steps[this.Path.Steps.Count - 2].GetElementName() + "." + this.LocalName;
                }

                // ToDisplayString adds the type in brackets when the step has one, e.g. "item
                // [BookType]".
                return this.Path?.LastStep.ToDisplayString() ?? string.Empty;
            }
        }

        public override IList<IElement> CachedChildren
        {
            get
            {
                if (this.childrenCreated)
                {
                    return this.Children;
                }

                // ToList copies first: for Inheritance the factory fills this.Children through
                // AddChild and returns that same list, so clearing without the copy would empty
                // it.
                var children = this.CreateChildren().ToList();
                this.Children.Clear();
                this.Children.AddRange(children);
                this.childrenCreated = true;
                return this.Children;
            }
        }

        // NOTE: Do not add children to CachedChildren, use AddChild instead
        public void AddChild(IElement child)
        {
            this.Children.Add(child);
            // Marking the list as built stops a later CachedChildren read from replacing these
            // children with factory output.
            this.childrenCreated = true;
        }

        private IList<IElement> CreateChildren()
        {
            // Only Inheritance and Object elements get factory children; Choice elements receive
            // theirs through AddChild, and value elements have none.
            switch (this.ElementType)
            {
                case ElementType.Inheritance:
                    return XmlElementFactory.GetInheritanceChildElements(this);
                case ElementType.Object:
                    return XmlElementFactory.GetChildElements(this);
            }

            return new List<IElement>();
        }

        /// <summary>
        /// Depth-first. Each schema type is inspected once through seenTypes, and a type with an
        /// error message is recorded without walking below it. Elements without a SchemaType always
        /// descend, and reading CachedChildren forces children to be built.
        /// </summary>
        public void GetUnsupportedTypes(ISet<ISchemaType> seenTypes, ISet<ISchemaType> unsupportedTypes)
        {
            if (this.SchemaType is not null)
            {
                if (!seenTypes.Add(this.SchemaType))
                {
                    return;
                }

                if (!string.IsNullOrEmpty(this.SchemaType.ErrorMessage))
                {
                    unsupportedTypes.Add(this.SchemaType);
                    return;
                }
            }

            foreach (var childElement in this.CachedChildren.OfType<IXmlElement>())
            {
                childElement.GetUnsupportedTypes(seenTypes, unsupportedTypes);
            }
        }

        public IElement GetAttributeParentElement()
        {
            if (!this.IsXmlAttribute)
            {
                return null;
            }

            // All steps but the attribute's own. Attributes of a value element are created beside
            // it in the same container, so the owner is either the parent or a non-attribute
            // sibling with exactly this path; null if neither matches.
            var parentSteps = this.Path.Steps.Take(this.Path.Steps.Count - 1).ToList();
            if (this.ParentElement.Path.Steps.SequenceEqual(parentSteps))
            {
                return this.ParentElement;
            }

            return this.ParentElement.CachedChildren.OfType<IXmlElement>().FirstOrDefault(e => !e.IsXmlAttribute && e.Path.Steps.SequenceEqual(parentSteps));
        }

        public IEnumerable<IElement> GetSiblingAttributeElements()
        {
            // Returns the parent's attribute children whose path starts with this element's full
            // path, e.g. "Order/item/@id" for "Order/item". Lazy, so the steps are evaluated only
            // when enumerated.
            if (this.Container is null)
            {
                yield break;
            }

            var parentSteps = this.Path.Steps;
            var parentStepsCount = parentSteps.Count;
            foreach (var child in this.ParentElement.CachedChildren.OfType<IXmlElement>())
            {
                if (child.IsXmlAttribute && parentSteps.SequenceEqual(child.Path.Steps.Take(parentStepsCount)))
                {
                    yield return child;
                }
            }
        }

        public XmlElement(Zenranix.Modeler.Common.IDocumentObject container)
            : base(container)
        {
        }

        public override LegacyElementNode LegacyCreateElementNode(bool isImport)
        {
            return new LegacyXmlElementNode(this, isImport);
        }

        public override IElementPath GetPath(ContentType contentType)
        {
            // Only the XML content type has a path here; every other content type gets null.
            return contentType switch
            {
                ContentType.Xml => this.Path,
                _ => null,
            };
        }

        public override bool RefersToSameSource(IElement element)
        {
            // Same source means the same SchemaType object (reference comparison) plus matching
            // choice and inheritance flags.
            return element is XmlElement xmlElement && xmlElement.SchemaType == this.SchemaType && element.IsChoiceType == this.IsChoiceType && element.IsInheritanceType == this.IsInheritanceType;
        }
    }
}
