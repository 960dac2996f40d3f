/*
 * Derives a module's export type from its settings. A Source export level maps to Source;
 * otherwise the protected-module type chooses between AddOn and Solution.
 */
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.ProtectedModules;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.ProtectedModules
{
    public static class ProtectedModuleExtensions
    {
        public static ModuleExportType GetExportType(this ModuleSettings settings)
        {
            if (settings.ExportLevel == ModuleExportLevel.Source)
            {
                return ModuleExportType.Source;
            }
            // Any ProtectedModuleType value other than AddOn yields Solution.
            return settings.ProtectedModuleType == ProtectedModuleType.AddOn ? ModuleExportType.AddOn : ModuleExportType.Solution;
        }

        public static ModuleExportType GetExportType(this IModule module)
        {
            return module.ModuleSettings.GetExportType();
        }
    }
}
