/*
 * Event data carrying the item path of an executed menu item; MenuItemModel passes a path of just
 * that item.
 */
using System;
using System.Collections.Generic;

namespace Zenranix.Modeler.Controls.Menus;

public class MenuItemExecutedEventArgs : EventArgs
{
    public MenuItemExecutedEventArgs(IEnumerable<MenuItemModel> itemPath)
    {
        ItemPath = itemPath;
    }
        
    public IEnumerable<MenuItemModel> ItemPath { get; }
}
