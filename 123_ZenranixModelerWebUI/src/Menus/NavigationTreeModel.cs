/*
 * Exposes a menu item collection to the tree control. The empty path yields the root collection's
 * items, and any other path yields the items of the container behind its last node. Each item is
 * wrapped in a new MenuItemView on every request.
 */
using System.Collections;
using System.Linq;
using Aga.Controls.Tree;

namespace Zenranix.Modeler.WebUI.Menus
{
    public class NavigationTreeModel : TreeModelBase
    {
        private readonly MenuItemCollection root;

        public NavigationTreeModel(MenuItemCollection root)
        {
            this.root = root;
        }

        public override IEnumerable GetChildren(TreePath treePath)
        {
            return (treePath.IsEmpty() ? root.Items : ((IMenuItemContainerView)treePath.LastNode).Element.Items).Select(i => new MenuItemView(i));
        }

        public override bool IsLeaf(TreePath treePath)
        {
            if (treePath.IsEmpty())
            {
                return false;
            }

            return ((IMenuItemContainerView)treePath.LastNode).Element.Items.Count == 0;
        }

        public void RaiseStructureChanged()
        {
            // The empty path reports that the whole tree changed, so the control queries it again
            // from the root.
            OnStructureChanged(new TreePathEventArgs());
        }
    }
}
