/*
 * Gives the project's theme module a resource icon in both the Eto and the legacy System.Drawing
 * form, and returns null for every other module.
 */
using System.Drawing;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Theming;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.WebUI.Projects;

namespace Zenranix.Modeler.WebUI.Themes
{
    [Service]
    internal class ThemeModuleIconProvider : ObjectIconProvider<Module>
    {
        public override int Weight => 0;
        
        /// <summary>
        /// The legacy image is fetched once, when the type is initialized, and shared by every
        /// call.
        /// </summary>
        private static readonly Image themeModuleIcon = Theming.Icons.ModuleResource;
       
        public override Eto.Drawing.Image GetIcon(Module module)
        {
            if (!IsThemeModule(module))
            {
                return null;
            }

            return EtoIcons.ModuleResource; 
        }

        public override Image GetLegacyIcon(Module module)
        {
            if (!IsThemeModule(module))
            {
                return null;
            }

            return themeModuleIcon;
        }

        private static bool IsThemeModule(Module module)
        {
            // Modules are matched by name against the ThemeModuleName web UI setting,
            // case-sensitively.
            return module.Name == module.GetProject().Settings.GetWebUIPart().ThemeModuleName;
        }
    }
}
