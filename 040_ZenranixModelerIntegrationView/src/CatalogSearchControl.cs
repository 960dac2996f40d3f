/*
 * Lays out the catalog search pane: a search box bound to the view model's search text on top, and
 * a message area and result tree below it. Bindings show or hide the message area and the tree.
 * The view model is set as the panel's data context, and child controls inherit it, so every
 * binding here resolves against that object.
 */
using Eto.Forms;
using Zenranix.Modeler.Controls.Search;
using Zenranix.Modeler.Controls.Tree;
using Zenranix.Modeler.UIFramework;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.Trees;
using SearchBox = Zenranix.Modeler.Controls.Search.SearchBox;

namespace Zenranix.Modeler.Integration.View
{
    public class CatalogSearchControl : Panel
    {
        public CatalogSearchControl(CatalogViewModel viewModel, IDragDropHelper dragDropHelper, IDialogManager dialogManager, IDialogs dialogs)
        {
            DataContext = viewModel;
            var searchBox = new SearchBox { PlaceholderText = "Search for entities in your app landscape", Style = "TreeFilterContainerStyle" };
            searchBox.TextBinding.BindDataContext((CatalogViewModel m) => m.SearchText);

            var tree = new CatalogSearchResultTree(viewModel, dragDropHelper, dialogManager, dialogs);
            // The tree is visible only while the view model reports results.
            tree.BindDataContext(c => c.Visible, (CatalogViewModel m) => m.HasResults);
            var message = new MessageControl();
            // The message area is shown only when there is a message, and it shares one table with
            // the tree under the search box.
            message.BindDataContext(c => c.Visible, (MessageViewModel m) => m.HasMessage);
            var content = new TableLayout(message, tree);
            Content = new TableLayout(searchBox, content);
        }
    }
}
