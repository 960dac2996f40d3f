/*
 * Builds the menu items offered for a selection of project status items.
 */
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Controls.Menus;
using System.Collections.Generic;

namespace Zenranix.Modeler.VersionControl.Status
{
    public interface IRevStatusCommandsRetriever
    {
        IList<MenuItemModel> GetCommands(IList<ProjectStatusItem> items);
    }
}
