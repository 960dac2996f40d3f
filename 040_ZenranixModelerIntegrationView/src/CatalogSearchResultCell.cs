/*
 * Renders each row of the catalog search tree as a card, choosing the card type from the object
 * held by the row's tree node. New cells and reconfigured cells both go through CreateContent, so
 * a reused cell gets the right card for its new row.
 */
using Eto.Drawing;
using Eto.Forms;
using Zenranix.Modeler.Controls.Tree;
using Zenranix.Modeler.Integration.Catalog;
using Zenranix.Modeler.Utility.Trees;
using Node = Zenranix.Modeler.Utility.Trees.Node;

namespace Zenranix.Modeler.Integration.View
{
    public class CatalogSearchResultCell : InteractiveCell<object>
    {
        protected override Control CreateCellContent(Panel panel, CellEventArgs args)
        {
            panel.Padding = new Padding(0, 2);
            return CreateContent((GridItem) args.Item);
        }

        private static Control CreateContent(GridItem item)
        {
            var obj = ((Node) item.Tag).Object;
            // A CatalogPublishedBy object gets a service header card; any other object gets an
            // entity card.
            return obj is CatalogPublishedBy ? new CatalogServiceCard {DataContext = obj} : new CatalogEntityCard { DataContext = obj };
        }

        protected override void OnConfigureCell(CellEventArgs args, Control control)
        {
            ((Panel) control).Content = CreateContent((GridItem) args.Item);
        }
    }
}
