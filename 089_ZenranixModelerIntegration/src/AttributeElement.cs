/*
 * Represents an attribute of a domain-model entity as a value element whose primitive type,
 * occurrence, nillability and names come from its ExposedAttribute. It creates leaf nodes for the
 * legacy element tree. It builds its per-content-type paths from its parent element.
 */
using System.Diagnostics;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Storage;

namespace Zenranix.Modeler.Integration
{
    [DebuggerDisplay("{DebuggerDisplay, nq}")]
    [ModelClass("MessageDefinitions", "AttributeElement", SdkName = "MessageDefinitions$AttributeElement")]
    public sealed class AttributeElement : Element
    {
        private readonly ExposedAttribute exposedAttribute;

        public AttributeElement(IDocumentObject container, IElementPath path, ExposedAttribute exposedAttribute)
            : base(container, ElementType.Value, exposedAttribute.PrimitiveType, path, exposedAttribute.MinOccurs, exposedAttribute.MaxOccurs, exposedAttribute.Nillable, exposedAttribute.ExposedName, exposedAttribute.ExposedItemName)
        {
            this.exposedAttribute = exposedAttribute;
            // Writability comes from the attribute's own capabilities, with no entity side
            // involved. A missing attribute gives false.
            CanWrite = exposedAttribute.Attribute?.Capabilities.CanWrite.Successful == true;
        }

        /// <summary>
        /// This constructor leaves exposedAttribute null and CanWrite false.
        /// </summary>
        public AttributeElement(IDocumentObject container) : base(container)
        {
        }

        public override string DisplayName
        {
            get { return LocalName; }
        }

        public override bool CanWrite { get; }

        public override LegacyElementNode LegacyCreateElementNode(bool isImport) => CreateElementNode(null, isImport);

        private LegacyElementNode CreateElementNode(LegacyElementNode? parent, bool isImport) => new LegacyAttributeElementNode(parent, this, isImport);

        public override IElementPath GetPath(ContentType contentType)
        {
            // Outside XML, the path is the parent's path for that content type plus the last step
            // of the stored path. The factory sets that last step to the exposed name.
            return contentType == ContentType.Xml ? Path : ParentElement.GetPath(contentType).AddStep(Path.LastStep);
        }

        public override bool RefersToSameSource(IElement otherElement)
        {
            return (otherElement as AttributeElement)?.exposedAttribute == exposedAttribute;
        }
    }
}
