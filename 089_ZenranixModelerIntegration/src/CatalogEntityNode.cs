/*
 * Tree node for one catalog entity, shown under the node of the service that publishes it. It is
 * draggable, shows the remote-entity icons, and keeps a reference to its parent service node.
 */
using System.Linq;
using Zenranix.Modeler.Controls.Menus;
using Zenranix.Modeler.Integration.Catalog;
using Zenranix.Modeler.Theming;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Integration
{
    public class CatalogEntityNode : CatalogSearchResultNode<Catalog.Entity>
    {
        public CatalogServiceNode Parent { get; }
        public Catalog.Entity Entity { get; }

        public CatalogEntityNode(Catalog.Entity entity, CatalogServiceNode parent, IUrlOpener urlOpener)
            : base(entity, entity.Name, urlOpener, Icons.EntityRemote, isDraggable: true, etoIcon: EtoIcons.EntityRemote)
        {
            Entity = entity;
            Parent = parent;
        }
        
        /// <summary>
        /// Uses the Href of the first link. A null Links list or an empty one gives null, which
        /// hides the "more information" menu item.
        /// </summary>
        protected override string GetDocumentationLink(Catalog.Entity entityObject)
        {
            return entityObject.Links?.FirstOrDefault()?.Href;
        }
    }
}
