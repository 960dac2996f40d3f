/*
 * Receives an executed menu item together with the path of items leading to it and the target
 * context.
 */
using System.Collections.Generic;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Controls.Menus
{
    [RegisterAll]
    public interface IMenuItemExecuteHandler
    {
        void HandleItemExecuted(MenuItemModel item, IEnumerable<MenuItemModel> itemPath, object targetContext);
    }
}
