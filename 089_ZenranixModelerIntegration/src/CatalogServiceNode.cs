/*
 * Header node for one publishing service, labelled with the publisher's name and not draggable.
 * The constructor adds one entity node per given entity and passes itself as their parent. Its
 * documentation link is always null, so it offers no menu item and OpenUrl does nothing.
 */
using System.Collections.Generic;
using Zenranix.Modeler.Integration.Catalog;
using Zenranix.Modeler.Theming;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Integration
{
    public class CatalogServiceNode : CatalogSearchResultNode<CatalogPublishedBy>
    {
        public CatalogPublishedBy CatalogPublishedBy { get; }
        
        public CatalogServiceNode(CatalogPublishedBy service, IEnumerable<Catalog.Entity> entities, IUrlOpener urlOpener)
        : base(service, service.Publisher.Name, urlOpener, Icons.PublishedODataService, isDraggable: false, isHeader: true, etoIcon: EtoIcons.PublishedODataService)
        {
            CatalogPublishedBy = service;
            
            entities.ForEach(entity => Add(new CatalogEntityNode(entity, this, urlOpener)));
        }
        
        protected override string GetDocumentationLink(CatalogPublishedBy entityObject)
        {
            return null;
        }
    }
}
