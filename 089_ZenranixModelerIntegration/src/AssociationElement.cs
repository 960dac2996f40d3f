/*
 * Represents an association of a domain-model entity as an object-typed message element, with
 * occurrence, nillability and names copied from its ExposedAssociation. The first read of
 * CachedChildren builds the child elements through AssociationElementFactory and stores them
 * through the undo manager. Later reads return the stored list. The path depends on the content
 * type: XML uses the stored path, and other formats rebuild it from the parent, adding an
 * "(Object)" step when the association is repeated.
 */
using System.Diagnostics;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.DomainModels;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Undo;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Integration
{
    [DebuggerDisplay("{DebuggerDisplay, nq}")]
    [ModelClass("MessageDefinitions", "AssociationElement", SdkName = "MessageDefinitions$AssociationElement")]
    public sealed class AssociationElement : Element
    {
        /// <summary>
        /// Held while the children are built and while the childrenCreated flag is set.
        /// </summary>
        private readonly object createChildrenLock = new();
        private bool childrenCreated;

        public override string DisplayName
        {
            get { return LocalName; }
        }
        public ExposedAssociation ExposedAssociation { get; }
        
        public override bool CanWrite { get; }

        public AssociationElement(IDocumentObject container, IElementPath path, ExposedAssociation exposedAssociation, IEntity entity)
            : base(container, ElementType.Object, PrimitiveType.Unknown, path, exposedAssociation.MinOccurs, exposedAssociation.MaxOccurs, exposedAssociation.Nillable, exposedAssociation.ExposedName, exposedAssociation.ExposedItemName)
        {
            this.ExposedAssociation = exposedAssociation;
            // The element is writable only when the association exists and reports write
            // capability from the given entity's side. A missing association yields false.
            CanWrite = exposedAssociation.Association?.Capabilities.CanWriteFromTheSideOf(entity).Successful == true;
        }

        /// <summary>
        /// This constructor leaves ExposedAssociation null and CanWrite false.
        /// </summary>
        public AssociationElement(IDocumentObject container) : base(container)
        {
        }

        public override LegacyElementNode? LegacyCreateElementNode(bool isImport)
        {
            return new LegacyAssociationElementNode(null, this, isImport);
        }

        public override IList<IElement> CachedChildren
        {
            get
            {
                if (childrenCreated)
                {
                    return Children;
                }

                CreateChildren();
                return Children;
            }
        }

        private void CreateChildren()
        {
            lock (createChildrenLock)
            {
                var children = AssociationElementFactory.GetChildElements(this);
                // The list is replaced inside JustDo so the change goes through the undo manager.
                // Clearing first means a rebuild replaces the children rather than appending a
                // second copy.
                UndoManager.JustDo(this, () =>
                {
                    Children.Clear();
                    Children.AddRange(children);
                });
                childrenCreated = true;
            }
        }

        public override IElementPath GetPath(ContentType contentType)
        {
            if (contentType == ContentType.Xml)
            {
                return Path;
            }
            var path = ParentElement.GetPath(contentType).AddNameStep(ExposedName);
            // Example: the parent's path plus ExposedName "Lines" gives .../Lines. When IsMany is
            // true this becomes .../Lines/(Object), in place of the ExposedItemName step that the
            // factory puts in the XML path.
            return IsMany ? path.AddNameStep("(Object)") : path;
        }

        public override bool RefersToSameSource(IElement otherElement)
        {
            // Elements of any other type give null here, which compares unequal to a set
            // ExposedAssociation.
            return (otherElement as AssociationElement)?.ExposedAssociation == ExposedAssociation;
        }
    }
}
