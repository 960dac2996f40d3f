/*
 * Supplies the "Export module package…" entry for a module's export menu; the entry calls back
 * into the explorer operations, and its weight of 1 decides where GetExportMenuItems places it.
 */
using Zenranix.Modeler.Controls.Menus;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Projects.ProjectExplorers
{
    [Service]
    internal class ExportModuleMenuItemProvider : IExportModuleMenuItemProvider
    {
        private readonly IExplorerOperations explorerOperations;
        
        public int Weight => 1;

        public ExportModuleMenuItemProvider(IExplorerOperations explorerOperations)
        {
            this.explorerOperations = explorerOperations;
        }
        
        public ActionMenuItemModel GetMenuItem(IModule module)
        {
            return new ActionMenuItemModel("Export module package…", () => explorerOperations.ExportModule(module));
        }
    }
}
