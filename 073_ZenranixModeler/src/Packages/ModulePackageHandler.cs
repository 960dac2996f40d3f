/*
 * Lets the app store integration hand module-package items to the module importer, reporting
 * success only when the importer returns a module.
 */
using Zenranix.Modeler.AppStoreConnector;
using Zenranix.Modeler.AppStoreConnector.Proxies;
using Zenranix.Modeler.AppStoreIntegration;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Core;

namespace Zenranix.Modeler.Packages
{
    [Service]
    public class ModulePackageHandler : IAppStoreTypeHandler
    {
        private readonly IModulePackageImporter modulePackageImporter;

        public ModulePackageHandler(IModulePackageImporter modulePackageImporter)
        {
            this.modulePackageImporter = modulePackageImporter;
        }

        /// <summary>
        /// Only app store items of the module-package type are routed here.
        /// </summary>
        public AppType HandledType => AppType.ModulePackage;

        public bool Handle(IProject project, HandlerInfo info)
        {
            return modulePackageImporter.ImportModule(project, info.FilePath).HasValue;
        }
    }
}
