using System.Collections.Generic;
using System.Linq;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Projects;

namespace Zenranix.Modeler.WebUI.Atlas
{
    /// <summary>
    /// The order in which the modules' theme files (styles, design properties) are exported:
    /// later modules override earlier ones.
    /// </summary>
    internal static class AtlasDeploymentUtils
    {
        /// <summary>
        /// The App Store modules (the theme modules the app builds on, by name) come first, then
        /// the app's own modules in their order, so the app's own styles and design properties
        /// win. The system module has no theme files and is left out.
        /// </summary>
        public static IReadOnlyList<IModule> GetOrderedModulesForExport(IProject project)
        {
            return project.GetOrderedModules(ModuleTypeFilter.SourceOrProtected, AppStoreModuleFilter.FromAppStore)
                .Concat(project.GetOrderedModules(ModuleTypeFilter.SourceOrProtected, AppStoreModuleFilter.NotFromAppStore))
                .ToList();
        }
    }
}
