/*
 * Marked RegisterAll. Each provider has a Weight and builds an export menu item for a module.
 */
using Zenranix.Modeler.Controls.Menus;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Projects.ProjectExplorers
{
    [RegisterAll]
    public interface IExportModuleMenuItemProvider
    {
        int Weight { get; }

        ActionMenuItemModel GetMenuItem(IModule module);
    }
}
