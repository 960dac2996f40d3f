/*
 * Offers an export menu entry only for the project's configured theme module, and hands the export
 * itself to the injected theme exporter.
 */
using System.Windows.Forms;
using Zenranix.Modeler.Controls.Menus;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Projects.ProjectExplorers;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.WebUI.Projects;

namespace Zenranix.Modeler.WebUI.Themes
{
    [Service]
    public class ThemeModuleExportMenuItemProvider : IExportModuleMenuItemProvider
    {
        private readonly IThemeModuleExporter themeModuleExporter;
        public int Weight => 0;

        public ThemeModuleExportMenuItemProvider(IThemeModuleExporter themeModuleExporter)
        {
            this.themeModuleExporter = themeModuleExporter;
        }

        public ActionMenuItemModel GetMenuItem(IModule module)
        {
            // Names are compared case-sensitively, so a module whose name differs only in case
            // gets null and no menu item.
            if (module.GetProject().Settings.GetWebUIPart().ThemeModuleName != module.Name)
            {
                return null;
            }
            return new ActionMenuItemModel("Export UI resources package…", () => themeModuleExporter.ExportThemeModule(module));
        }
    }
}
