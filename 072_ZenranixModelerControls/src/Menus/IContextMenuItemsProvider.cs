using System.Collections.Generic;

namespace Zenranix.Modeler.Controls.Menus
{
    /// <summary>
    /// Implement this class when you need extra context menu items - that for some reason cannot be added to commands in
    /// VisibleFor-Attributes.
    ///
    /// When e.g. you need the node context menu to have an extra item when an object is selected for which a certain
    /// project setting is enabled.
    /// </summary>
    public interface IContextMenuItemsProvider
    {
        /// <summary>
        /// Adds a number of MenuItemModels - overriding implementations should add *at least one* item. Otherwise, the
        /// 'additional items' will be added to the top of the list, whereas they usually should be added to the bottom.
        /// </summary>
        void CollectMenuItems(IList<MenuItemModel> items);
    }
}
