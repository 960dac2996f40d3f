/*
 * Turns the user's choice in an app service selection form into a ConsumedAppService in a folder.
 * ImportAppService first calls Import, which resolves the chosen source to a local file path: an
 * app store download, a local path taken as is, or a URL fetched by DownloadMsd into a temp file.
 * The file is then loaded as an msd binary and a name is asked for. A null at any of these steps
 * ends the import with null and no service. When the file came from the app store, the handler
 * info that Import returns supplies the store identifiers kept on the service.
 */
using System;
using System.ComponentModel.Composition;
using System.IO;
using System.Net;
using Zenranix.Modeler.Integration;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.UIFramework;
using Zenranix.Modeler.UIFramework.Progress;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.WindowsShell;
using Zenranix.Modeler.WindowsShell.AppStoreService;
using Zenranix.Modeler.AppStoreConnector;

namespace Zenranix.Modeler.Integration.View
{
    public class AppServiceImporterViews
    {
        /// <summary>
        /// Returns null when the source yields no file, when the file does not load as an msd, or
        /// when no name is entered. The success message is shown only after the service has been
        /// built.
        /// </summary>
        public ConsumedAppService ImportAppService(SelectAppServiceForm form, IFolder folder)
        {
            HandlerInfo handlerInfo;
            var filePath = Import(form, out handlerInfo);
            if (filePath == null)
                return null;  // Closed dialog
            var optionalMsd = AppServiceImporter.LoadMsdBinary(filePath);
            if (!optionalMsd.HasValue)
                return null; // Not a valid msd
            var msd = optionalMsd.Value;
            var optionalName = AppServiceImporter.AskName(folder, msd.Metadata.Name);
            if (!optionalName.HasValue)
                return null; // no name was entered
            var service = new ConsumedAppService(folder, msd, optionalName.Value);
            // handlerInfo is filled only by the app store branch of Import, so local and URL
            // imports skip this block and are not marked as coming from the store.
            if (handlerInfo != null && !string.IsNullOrEmpty(handlerInfo.AppId))
            {
                service.FromAppStore = true;
                service.AppStoreGuid = handlerInfo.AppId;
                service.AppStoreVersionGuid = handlerInfo.VersionId;
                service.AppStoreVersion = handlerInfo.Version;
            }
            Dialogs.Info("The App Service was successfully imported into your project.");
            return service;
        }

        /// <summary>
        /// Dispatches on the form's source. handlerInfo stays null unless the app store branch gets
        /// as far as building it, which lets the caller tell store downloads apart. A source
        /// matching none of the three branches yields null.
        /// </summary>
        private static string Import(SelectAppServiceForm form, out HandlerInfo handlerInfo)
        {
            handlerInfo = null;
            if (form.AppServiceSource == AppServiceSource.AppStore)
            {
                if (string.IsNullOrEmpty(form.SelectedAppServiceId))
                    return null;

                // Credentials come from the modeler's signed-in account container and go to the
                // data manager that looks up the selected app.
                var auth = new authentication
                           {
                               username = WindowsModeler.Container.MxID.UserName,
                               password = WindowsModeler.Container.MxID.Password
                           };
                var dataManager = new AppStoreDataManager(auth, ModelerGui.Instance.AppStoreServiceName, 5);
                var appService = dataManager.GetApp(form.SelectedAppServiceId);
                if (appService == null)
                    return null;

                var appAccountManager = new AppStoreAccountManager(WindowsModeler.Container.AppStoreContainer, dataManager);
                // The handler info describes the download for the account manager and is also
                // handed back to the caller, which copies its AppId, VersionId and Version onto
                // the new service.
                handlerInfo = new HandlerInfo
                              {
                                  Name = appService.Name,
                                  DownloadId = appService.AppId,
                                  AppId = appService.AppId,
                                  VersionId = appService.AppId,
                                  Version = appService.VersionNumber,
                                  Type = AppType.AppService,
                                  FrameworkVersion = appService.FrameworkVersion,
                                  AppFileName = "",
                                  PreserveFile = true,
                                  SkipConfirm = true
                              };
                // Download's return value is used as the msd file path; if it returns null,
                // ImportAppService stops just as it does for a closed dialog.
                return appAccountManager.Download(handlerInfo);
            }
            
            if (form.AppServiceSource == AppServiceSource.Local)
                return form.FilePath;

            if (form.AppServiceSource == AppServiceSource.AppUrl)
                return DownloadMsd(form.AppUrl);

            return null;
        }

        /// <summary>
        /// Returns the path of a temp file holding the downloaded document. It shows an error and
        /// returns null when the URL is empty, is not a well-formed absolute URI, or the download
        /// throws a WebException.
        /// </summary>
        private static string DownloadMsd(string url)
        {
            if (url == "")
            {
                Dialogs.Error("The Msd URL is empty.");
                return null;
            }
            // A relative string such as "files/service.msd" fails this check and is rejected
            // before any temp file is created.
            if (!Uri.IsWellFormedUriString(url, UriKind.Absolute))
            {
                Dialogs.Error("The Msd URL is not in the right format.");
                return null;
            }
            string tempFile = Path.GetTempFileName();
            // The download runs inside ProgressUtil.Do with a message naming the URL. The delegate
            // reassigns the captured tempFile, so setting it to null in the catch is what makes
            // the method return null after a failed download.
            ProgressUtil.Do(string.Format("Reading from {0}...", url), delegate
            {
                File.Delete(tempFile); // GetTempFileName creates the file and we need it to create it
                try
                {
                    var client = new WebClient();
                    client.DownloadFile(url, tempFile);
                }
                catch (WebException ex)
                {
                    string message = string.Format("An error occurred while retrieving the Msd document: {0}\nPlease check your internet connection.", ex.Message);
                    Dialogs.Error(message);
                    tempFile = null;
                }
            });
            return tempFile;
        }
    }
}
