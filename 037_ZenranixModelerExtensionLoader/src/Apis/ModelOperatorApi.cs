/*
 * Lets extensions import a module package into the project behind a model and start a file-system
 * synchronization for that project. Both methods first cast the extension-facing model to its
 * proxy, which gives access to the real project. An imported module is handed back wrapped as a
 * proxy through the model proxy's cache. Any exception raised during the import is logged as an
 * error with the extension's name, and the method then reports failure instead of throwing.
 */
using Zenranix.Modeler.Extension.Interactive;
using Zenranix.Modeler.Extension.Loader.ModelProxies;
using Zenranix.Modeler.Extension.Model;
using Zenranix.Modeler.Extension.Model.Projects;
using Zenranix.Modeler.Main.FileSystems;
using Zenranix.Modeler.Packages;
using MoreLinq;
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;

namespace Zenranix.Modeler.Extension.Loader.Apis
{
    internal class ModelOperatorApi : IModelOperator
    {
        private readonly IFileSystemPluginRegistry _fileSystemPluginRegistry;
        private readonly IModulePackageImporter _modulePackageImporter;

        private readonly Utility.Logging.ILogger _logger;

        public ModelOperatorApi(IFileSystemPluginRegistry fileSystemPluginRegistry, IModulePackageImporter modulePackageImporter, Utility.Logging.ILogManager logManager)
        {
            _fileSystemPluginRegistry = fileSystemPluginRegistry;
            _modulePackageImporter = modulePackageImporter;
            _logger = logManager.GetCurrentClassLogger();
        }

        public bool TryImportModule(IModel model, string moduleMpkPath, out IModule module)
        {
            Zenranix.Modeler.Utility.Validate.StringArgument(moduleMpkPath, nameof(moduleMpkPath));
            // The path must name an existing file. These checks and the proxy cast run outside the
            // try, so their failures reach the caller rather than being logged.
            Zenranix.Modeler.Utility.Validate.Argument(File.Exists(moduleMpkPath), nameof(moduleMpkPath), "File " + moduleMpkPath + " does not exist.");

            var modelProxy = model.CastToProxy(nameof(model));
            try
            {
                var m = this._modulePackageImporter.ImportModule(modelProxy.Project, moduleMpkPath);
                if (m.HasValue)
                {
                    // Wrapping through the model's proxy cache means the extension receives a
                    // proxy that shares that cache with the model.
                    module = m.Value.ProxyAs<IModule>(modelProxy.ProxyCache);
                    return true;
                }
            }
            catch (Exception ex)
            {
                this._logger.Log(Utility.Logging.LogLevel.Error, $"Failed to import a module from extension {modelProxy.ExtensionName}", ex);
            }

            // This is reached when the importer returns no value and also when it throws; in both
            // cases the caller gets null and false.
            module = null;
            return false;
        }

        public void SynchronizeWithFileSystem(IModel model)
        {
            var modelProxy = model.CastToProxy(nameof(model));
            this._fileSystemPluginRegistry.LaunchSynchronizeProcess(modelProxy.Project);
        }
    }
}
