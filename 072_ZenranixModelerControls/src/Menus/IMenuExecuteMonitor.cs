/*
 * Starts and stops monitoring of menu items, and only StartMonitor receives the target context.
 */
using System.Collections.Generic;

namespace Zenranix.Modeler.Controls.Menus
{
    public interface IMenuExecuteMonitor
    {
        void StartMonitor(IEnumerable<MenuItemModel> items, object targetContext);
        void StopMonitor(IEnumerable<MenuItemModel> items);
    }
}
