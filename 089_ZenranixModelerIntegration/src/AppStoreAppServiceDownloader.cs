/*
 * Turns a downloaded service description file into a ConsumedAppService document in a project
 * folder. Both public entry points go through LoadMsd, which reads the file at info.FilePath,
 * parses it, asks the user for a name and, when an app id is present, tags the result with app
 * store identifiers. DownloadFromModelerAppStore works from info it is given and then adds, saves
 * and opens the document. DownloadFromAppstoreCaroussel first fetches the app details, builds the
 * info itself, hands it to an AppStoreDownloader and then returns the loaded document without
 * adding it to the folder. A null result means nothing was loaded or the user cancelled.
 */
using System;
using System.IO;
using Zenranix.Common;
using Zenranix.Modeler.AppStoreConnector;
using Zenranix.Modeler.AppStoreConnector.Proxies;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.AppStoreIntegration;
using Zenranix.Modeler.Operations;
using Zenranix.Modeler.Plugins.Gui;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.UserManagement;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Integration
{
    [Service]
    public class AppStoreAppServiceDownloader : GuiPluginBase, IAppStoreAppServiceDownloader
    {
        /// <summary>
        /// Assigned in the constructor, so it holds the most recently constructed instance and is
        /// null until one exists.
        /// </summary>
        public static AppStoreAppServiceDownloader Instance { get; private set; }

        private readonly IAppStoreDataManagerFactory appStoreDataManagerFactory;
        private readonly IAppStoreAppImporter appStoreAppImporter;
        private readonly IStorageUI storageUI;
        private readonly IConsumedAppServiceType consumedAppServiceType;
        private readonly ISignInManager signInManager;
        private readonly IMsdLoader msdLoader;

        public AppStoreAppServiceDownloader(IAppStoreDataManagerFactory appStoreDataManagerFactory, IAppStoreAppImporter appStoreAppImporter, IStorageUI storageUI, IMsdLoader msdLoader, IConsumedAppServiceType consumedAppServiceType, ISignInManager signInManager)
        {
            this.appStoreDataManagerFactory = appStoreDataManagerFactory;
            this.appStoreAppImporter = appStoreAppImporter;
            this.storageUI = storageUI;
            this.msdLoader = msdLoader;
            this.consumedAppServiceType = consumedAppServiceType;
            this.signInManager = signInManager;

            Instance = this;
        }

        public void DownloadFromModelerAppStore(IFolder folder, HandlerInfo info)
        {
            var appService = LoadMsd(folder, info);

            // Null means the file did not parse or the name dialog was cancelled, so nothing is
            // added, saved or opened.
            if (appService == null)
                return;

            folder.AddDocument(appService, true, true, true);
            storageUI.SaveUnit(ModelerGui.Instance.Project, appService);
            appService.Edit();
        }

        public ConsumedAppService DownloadFromAppstoreCaroussel(IFolder folder, string appId)
        {
            // A null or empty id returns null before any store request is made.
            if (string.IsNullOrEmpty(appId))
                return null;

            var appStoreDataManager = appStoreDataManagerFactory.Create();
            // Blocks the calling thread until the asynchronous store lookup completes; an unknown
            // app gives null.
            var app = appStoreDataManager.GetAppAsync(appId).GetAwaiter().GetResult();

            if (app == null)
                return null;

            var info = new HandlerInfo
            {
                Name = app.Name,
                DownloadId = app.AppId,
                AppId = app.AppId,
                VersionId = app.AppId,
                Version = app.VersionNumber,
                Type = AppType.AppService,
                FrameworkVersion = app.FrameworkVersion,
                AppFileName = "",
                PreserveFile = true,
                SkipConfirm = true
            };

            var appStoreDownloader = new AppStoreDownloader(appStoreAppImporter, appStoreDataManager, signInManager);
            appStoreDownloader.DownloadAndImport(info);

            // Unlike DownloadFromModelerAppStore, the loaded document is returned without being
            // added to the folder or saved.
            return LoadMsd(folder, info);
        }

        /// <summary>
        /// Creates the document under a placeholder name, parses the file bytes into it, then
        /// renames it to the name the user picks.
        /// </summary>
        private ConsumedAppService LoadMsd(IFolder folder, HandlerInfo info)
        {
            // A unique placeholder name keeps the new document from clashing with existing ones
            // before the real name is chosen.
            var consumedAppServiceName = consumedAppServiceType.GetUniqueName(folder, "ConsumedAppService");
            var consumedAppService = new ConsumedAppService(folder, consumedAppServiceName);
            var fileBytes = File.ReadAllBytes(info.FilePath);
            var msd = msdLoader.LoadBytes(consumedAppService, fileBytes, true);
            if (msd == null)
                return null;

            var option = AskName(folder, msd.Metadata.Name);
            if (!option.HasValue)
                return null;

            consumedAppService.Rename(ActionMode.Clean, option.Value);
            consumedAppService.SetMsd(msd);

            // Only info with an app id gets the store identifiers; a load without one leaves these
            // properties untouched.
            if (!string.IsNullOrEmpty(info.AppId))
            {
                consumedAppService.FromAppStore = true;
                consumedAppService.AppStoreGuid = info.AppId;
                consumedAppService.AppStoreVersionGuid = info.VersionId;
                consumedAppService.AppStoreVersion = info.Version;
            }

            return consumedAppService;
        }

        /// <summary>
        /// The dialog is pre-filled with the service's own name; an empty Option means the user
        /// cancelled.
        /// </summary>
        private static Option<string> AskName(IFolder folder, string suggestedName)
        {
            var parameter = new ViewParameters();
            parameter.AddParameter("Folder", folder);
            parameter.AddParameter("SuggestedName", suggestedName);

            return (Option<string>) ViewFactory.CreateView(ViewType.AskNameDialog, parameter);
        }

        /// <summary>
        /// No startup work is needed; all dependencies arrive through the constructor.
        /// </summary>
        public override void Init()
        {
        }
    }
}
