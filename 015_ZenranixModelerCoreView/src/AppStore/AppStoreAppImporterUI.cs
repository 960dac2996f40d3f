/*
 * Runs the user-facing import of a marketplace app. It signs the user in, checks that the app is
 * supported and can be imported, then downloads and imports it; each failure is shown in an info
 * dialog and reported by returning false. Solutions are handled in one step by AppStoreDownloader.
 * Other app types are downloaded under a progress display, imported, and may then be confirmed
 * with a dialog. The finally block deletes the file at info.FilePath unless PreserveFile is set,
 * and it runs after the try whether the import succeeded, failed or threw. The sign-in and check
 * steps return before the try, so on those paths the file is left in place.
 */
using Zenranix.Modeler.AppStoreConnector;
using Zenranix.Modeler.AppStoreConnector.Proxies;
using Zenranix.Modeler.AppStoreIntegration;
using Zenranix.Modeler.UIFramework.Progress;
using Zenranix.Modeler.UserManagement;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Main;
using Zenranix.Modeler.AppStoreConnector.DataSources;

namespace Zenranix.Modeler.Core.View.AppStore
{
    [Service]
    internal class AppStoreAppImporterUI : IAppStoreAppImporterUI
    {
        private readonly IDialogs dialogs;
        private readonly ISignInManager signInManager;
        private readonly IAppStoreAppImporter appStoreAppImporter;
        private readonly IProjectManager projectManager;
        private readonly IFileSystem fileSystem;
        private readonly IAppStoreDataManagerFactory appStoreDataManagerFactory;

        public AppStoreAppImporterUI(
            IDialogs dialogs,
            ISignInManager signInManager,
            IAppStoreAppImporter appStoreAppImporter,
            IProjectManager projectManager,
            IFileSystem fileSystem,
            IAppStoreDataManagerFactory appStoreDataManagerFactory)
        {
            this.dialogs = dialogs;
            this.signInManager = signInManager;
            this.appStoreAppImporter = appStoreAppImporter;
            this.projectManager = projectManager;
            this.fileSystem = fileSystem;
            this.appStoreDataManagerFactory = appStoreDataManagerFactory;
        }

        public bool ImportAppStoreApp(HandlerInfo info)
        {
            // Sign-in comes first; if SignIn returns false, the method returns false without
            // showing a dialog.
            if (!signInManager.SignIn())
                return false;

            if (!this.appStoreAppImporter.IsAppSupported(info))
            {
                dialogs.Info("The selected App is not supported by this version of Zenranix Studio Pro.");
                return false;
            }

            // Check if the app can be imported; on failure show the message and return early.
            var canImportResult = this.appStoreAppImporter.CanImportApp(info);
            if (canImportResult.Failed)
            {
                dialogs.Info(canImportResult.ErrorMessage);
                return false;
            }

            try
            {
                // Solutions skip the result checks below, so a failure inside DownloadAndImport is
                // not turned into a false return here.
                if (info.Type == AppType.Solution)
                    new AppStoreDownloader(this.appStoreAppImporter, appStoreDataManagerFactory.Create(), this.signInManager).DownloadAndImport(info);
                else
                {
                    // DownloadAppAsync is blocked on synchronously inside ProgressUtil.Do, so the
                    // caller waits until the download finishes. If the result carries an
                    // exception, its text is passed to the dialog as a second argument.
                    var downloadResult = ProgressUtil.Do("Downloading '" + info.Name + "'…", () => this.appStoreAppImporter.DownloadAppAsync(info).GetAwaiter().GetResult());
                    if (downloadResult.Failed)
                    {
                        dialogs.Info(downloadResult.ErrorMessage, downloadResult.Exception?.ToString());
                        return false;
                    }
                    var result = this.appStoreAppImporter.ImportApp(info);
                    if (result.Failed)
                    {
                        dialogs.Info(result.ErrorMessage);
                        return false;
                    }

                    // No confirmation is shown when the import result's value is false or when
                    // SkipConfirm is set; in both cases the method still returns true.
                    if (result.Value && !info.SkipConfirm)
                        this.ShowImportConfirmation(info);
                }

                return true;
            }
            finally
            {
                if (!info.PreserveFile)
                    this.fileSystem.DeleteFile(info.FilePath);
            }
        }

        private void ShowImportConfirmation(HandlerInfo info)
        {
            // Only the marketplace-module message names the open project, and it reads
            // projectManager.Project, so a project must be open for that case.
            if (info.Type == AppType.MarketplaceModule)
            {
                string projectName = projectManager.Project.Name;
                dialogs.Info("The module was successfully imported into your project. It is available in the App Explorer under App '" + projectName + "' > Marketplace modules.");
            }
            else
                dialogs.Info("The app was successfully imported.");
        }
    }
}
