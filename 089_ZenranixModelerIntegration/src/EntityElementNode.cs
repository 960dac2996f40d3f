/*
 * Top-level domain-model tree node for an entity element. It has no parent and shows the image
 * supplied by the exposed entity's Entity, when that object provides one. Its children are built
 * by the shared factory from the entity element's cached children.
 */
using System.Collections.Generic;
using System.Drawing;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Integration;

namespace Zenranix.Modeler.Integration
{
    public class EntityElementNode : DomainModelElementNode
    {
        public EntityElement EntityElement { get; private set; }

        public EntityElementNode(EntityElement element, bool isImport)
            : this(parent: null, element: element, isImport: isImport)
        {
            // This is assigned after the chained constructor returns, so EntityElement is still
            // null while the base constructor runs.
            EntityElement = element;
        }

        private EntityElementNode(ElementNode parent, IElement element, bool isImport)
            : base (parent, element, isImport)
        {}

        public override Image Image
        {
            get
            {
                // Image is null when the entity does not implement IDynamicImageProvider.
                var imageProvider = EntityElement.ExposedEntity.Entity as IDynamicImageProvider;
                return imageProvider?.Image;
            }
        }

        protected override IList<ElementNode> CreateChildren() => DomainModelElementNodeFactory.CreateChildren(this);

        public override IList<IElement> ChildElements => EntityElement.CachedChildren;
    }
}
