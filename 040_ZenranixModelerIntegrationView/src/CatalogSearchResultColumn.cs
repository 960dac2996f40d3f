/*
 * Builds the card shown in each row of a tree column from the node's underlying object: a
 * CatalogPublishedBy gets a service card and anything else gets an entity card, with the object as
 * its data context. The same choice runs when an item is created and when a cell is reconfigured.
 */
using Eto.Forms;
using Zenranix.Modeler.Controls.Tree;
using Zenranix.Modeler.Integration.Catalog;
using Zenranix.Modeler.Integration.View;

namespace Zenranix.Modeler.Integration.View
{
    public class CatalogSearchResultColumn : CustomTreeColumn
    {
        protected override Control CreateTreeItem(ITreeItemViewModel treeItemViewModel)
        {
            return CreateContent(treeItemViewModel);
        }

        private static Control CreateContent(ITreeItemViewModel item)
        {
            var model = item.GetNode<object>().Object;

            if (model is CatalogPublishedBy)
            {
                return new CatalogServiceCard {DataContext = model};
            }

            return new CatalogEntityCard {DataContext = model};
        }

        protected override void OnConfigureCell(CellEventArgs args, Control control)
        {
            var panel = (Panel)control;
            // Both casts throw InvalidCastException unless the control is a Panel and the item an
            // ITreeItemViewModel; the new card replaces whatever the panel showed before.
            panel.Content = CreateContent((ITreeItemViewModel)args.Item);
        }
    }
}
