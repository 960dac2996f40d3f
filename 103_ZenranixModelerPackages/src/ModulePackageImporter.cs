namespace Zenranix.Modeler.Packages
{
    using System.Collections.Generic;
    using Zenranix.Common;
    using Zenranix.Modeler.Core;
    using Zenranix.Modeler.Packages.Exceptions;
    using Zenranix.Modeler.Utility;

    /// <summary>
    /// Import module packages by dispatching the import to specialized handlers.
    /// </summary>
    [Service]
    public class ModulePackageImporter : IModulePackageImporter
    {
        // Other services
        private readonly IDefaultModulePackageImporter defaultModulePackageImporter;
        private readonly IEnumerable<IAlternativeModulePackageImporter> alternativeImporters;

        public ModulePackageImporter(
            IDefaultModulePackageImporter defaultModulePackageImporter,
            IEnumerable<IAlternativeModulePackageImporter> alternativeImporters)
        {
            this.defaultModulePackageImporter = defaultModulePackageImporter;
            this.alternativeImporters = alternativeImporters;
        }

        #region IModulePackageImporter members

        /// <summary>
        /// Imports a module from the package.
        /// </summary>
        /// <returns>Module</returns>
        /// <exception cref="ImportModuleException">Unable to import the module.</exception>
        public Option<IModule> ImportModule(IProject project, string moduleFilePath)
        {
            // The plain overload passes no App Store info; both overloads share the dispatch
            // below.
            return ImportModule(project, moduleFilePath, Option.None);
        }

        /// <summary>
        /// Imports a module from a package obtained from the App Store.
        /// </summary>
        /// <exception cref="ImportModuleException">Unable to import the module.</exception>
        public Option<IModule> ImportModuleFromAppStore(IProject project, string moduleFilePath, AppStoreInfo appStoreInfo)
        {
            return ImportModule(project, moduleFilePath, appStoreInfo);
        }

        private Option<IModule> ImportModule(IProject project, string moduleFilePath, Option<AppStoreInfo> appStoreInfo)
        {
            // The first alternative importer that claims the file wins, so the order of the
            // injected importers matters. The default importer runs only when none claims it.
            foreach (var packageImporter in alternativeImporters)
            {
                if (packageImporter.CanImportModule(moduleFilePath))
                {
                    return packageImporter.ImportModule(project, moduleFilePath, appStoreInfo);
                }
            }

            return defaultModulePackageImporter.ImportModule(project, moduleFilePath, appStoreInfo);
        }

        #endregion

    }
}
