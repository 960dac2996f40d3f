/*
 * Chooses how a module package gets imported. Each alternative importer is asked in turn, and the
 * first that accepts the package handles it. If none does, the default importer runs and its
 * result is returned.
 */
using System.Collections.Generic;
using Zenranix.Modeler.AppStoreConnector;
using Zenranix.Common;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Core;

namespace Zenranix.Modeler.Packages
{
    [Service]
    public class ModulePackageImporter : IModulePackageImporter
    {
        private readonly IDefaultModulePackageImporter defaultModulePackageImporter;
        private readonly IEnumerable<IAlternativeModulePackageImporter> alternativeImporters;

        public ModulePackageImporter(IDefaultModulePackageImporter defaultModulePackageImporter, IEnumerable<IAlternativeModulePackageImporter> alternativeImporters)
        {
            this.defaultModulePackageImporter = defaultModulePackageImporter;
            this.alternativeImporters = alternativeImporters;
        }

        public Option<IModule> ImportModule(IProject project, HandlerInfo info)
        {
            foreach (IAlternativeModulePackageImporter importer in alternativeImporters)
            {
                if (importer.CanImportModule(info))
                {
                    importer.ImportModule(project, info);
                    // After an alternative importer runs, the result is always None, so callers
                    // receive a module only from the default path.
                    return Option.None;
                }
            }
            return defaultModulePackageImporter.ImportModule(project, info);
        }
    }
}
