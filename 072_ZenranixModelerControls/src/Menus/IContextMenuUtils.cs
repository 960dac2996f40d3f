/*
 * Shows a context menu built from menu item models, with an optional target context that is null
 * by default.
 */
using System.Collections.Generic;
using Eto.Forms;
using Zenranix.Common;

namespace Zenranix.Modeler.Controls.Menus
{
    public interface IContextMenuUtils
    {
        /// <summary>
        /// menuItemModels is marked NotNull and must be passed.
        /// </summary>
        void ShowContextMenu(
            [NotNull] IReadOnlyCollection<MenuItemModel> menuItemModels,
            object targetContext = null);
    }
}
