/*
 * Contract that returns extra context menu items for an editor at a given X and Y location.
 */
using System.Collections.Generic;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Controls.Menus;
using Zenranix.Modeler.Core.View.Editors;

namespace Zenranix.Modeler.Core.View.Common.Tasks
{
    public interface IContextMenu
    {
        List<MenuItemModel> GetExtraContextMenuItems(ITabbedEditor editor, int locationX, int locationY);
    }
}
