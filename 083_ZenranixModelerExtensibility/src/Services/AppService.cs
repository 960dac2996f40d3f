using System;
using System.Threading.Tasks;
using Zenranix.Modeler.Extensibility.Model;
using Zenranix.Modeler.Main.FileSystems;
using Zenranix.Modeler.Packages;
using Zenranix.Modeler.ProjectHandling.Packages;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.Logging;
using Zenranix.StudioPro.ExtensionsAPI.Model;
using Zenranix.StudioPro.ExtensionsAPI.UI.Services;

namespace Zenranix.Modeler.Extensibility.Services
{
    /// <summary>
    /// The open app's online identity, and importing apps and modules into it for extensions, as
    /// the IDE's own App Store downloads do: the version check of the App Store importer, the module
    /// package importer (keeping the module's App Store id and version), the app package import, and
    /// the app's synchronisation with its files.
    /// </summary>
    [Service]
    public class AppService : IAppService
    {
        private readonly IModelerVersionProvider modelerVersionProvider;
        private readonly IModulePackageImporter modulePackageImporter;
        private readonly IProjectPackageImporterUI projectPackageImporterUI;
        private readonly IFileSystemPluginRegistry fileSystemPluginRegistry;
        private readonly ILogger logger;

        public AppService(IModelerVersionProvider modelerVersionProvider, IModulePackageImporter modulePackageImporter,
            IProjectPackageImporterUI projectPackageImporterUI, IFileSystemPluginRegistry fileSystemPluginRegistry, ILogManager logManager)
        {
            this.modelerVersionProvider = modelerVersionProvider;
            this.modulePackageImporter = modulePackageImporter;
            this.projectPackageImporterUI = projectPackageImporterUI;
            this.fileSystemPluginRegistry = fileSystemPluginRegistry;
            logger = logManager.GetCurrentClassLogger();
        }

        public Task<string> GetOnlineAppIDForCurrentAppAsync() => throw new NotSupportedException("The IDE gives extensions no online app ID.");

        public bool TryImportApp(IModel model, string mpkFilePath, string name) =>
            projectPackageImporterUI.Import(mpkFilePath, name, true, "Import App From Marketplace") == ImportPackageStatus.Success;

        public bool CheckVersionCompatible(IModel model, string zenranixVersion, out string mismatchMessage)
        {
            var result = modelerVersionProvider.CheckProjectVersion(zenranixVersion);
            mismatchMessage = result.Failed ? result.ErrorMessage : null;
            return !result.Failed;
        }

        /// <summary>
        /// Failures are logged and answered with false. The package id is the module's App Store id.
        /// </summary>
        public bool TryImportModule(IModel model, string moduleMpkPath, string versionId, string version, string packageId)
        {
            try
            {
                var appStoreInfo = new AppStoreInfo { AppStoreGuid = packageId, AppStoreVersionGuid = versionId, AppStoreVersion = version, AppStorePackageId = packageId };
                return modulePackageImporter.ImportModuleFromAppStore(((ExtensionModel)model).Project, moduleMpkPath, appStoreInfo).HasValue;
            }
            catch (Exception e)
            {
                logger.Log(LogLevel.Error, "Failed to import a module for an extension", e);
                return false;
            }
        }

        public void SynchronizeWithFileSystem(IModel model) => fileSystemPluginRegistry.LaunchSynchronizeProcess(((ExtensionModel)model).Project);
    }
}
