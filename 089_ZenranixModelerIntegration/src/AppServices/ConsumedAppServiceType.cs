/*
 * Registers app service as a project document type and drives creating one by import.
 * CreateDocument shows SelectAppServiceForm in a dialog, then ImportAppService turns the chosen
 * source into a local MSD file path via Import. That path comes from an app store download, a
 * local file path, or DownloadMsd for a URL. ImportAppService then loads the MSD, asks the user
 * for a name and builds the document. Every step returns null on failure or cancel, and
 * CreateDocument maps that to an empty Option so no document is added. Other overrides supply the
 * name, icon, identifier, editor and explorer node for the type.
 */
using System;
using System.ComponentModel.Composition;
using System.Drawing;
using System.IO;
using System.Net;
using System.Windows.Forms;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Projects.ProjectExplorers;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.Forms;
using Zenranix.Modeler.WindowsShell;

namespace Zenranix.Modeler.Integration.AppServices
{
    /// <summary>
    /// Exported as an IDocumentType for composition. Each construction overwrites the static
    /// Instance.
    /// </summary>
    [Export(typeof(IDocumentType))]
    internal class ConsumedAppServiceType : NamedDocumentType<ConsumedAppService>
    {
        public static ConsumedAppServiceType Instance { get; private set; }

        public ConsumedAppServiceType()
        {
            Instance = this;
        }

        public override string Name
        {
            get { return "App service"; }
        }

        public override Image Icon
        {
            get { return Resources.box_share; }
        } 

        public override float Weight
        {
            get { return 4; }
        }

        public override string Category
        {
            get { return "Common"; }
        }

        public override Identifier CreateIdentifier(IModule module, string name)
        {
            return new ConsumedAppServiceIdentifier(module.Identifier, name);
        }

        public override bool HasModalEditor
        {
            get { return false; }
        }

        protected override Control CreateEditor(ConsumedAppService publishedWebService)
        {
            return new View.ImportedServiceEditor(publishedWebService);
        }

        protected override ProjectExplorerNode CreateDocumentNode(ConsumedAppService doc, ProjectExplorerTreeInfo info)
        {
            return new ConsumedAppServiceNode(doc, info);
        }

        /// <summary>
        /// The dialog is disposed after closing, but the form object stays usable for reading the
        /// user's selection in ImportAppService.
        /// </summary>
        public override Option<ConsumedAppService> CreateDocument(IFolder container, string suggestedName)
        {
            var form = new SelectAppServiceForm();
            using (var dialog = new FormsForm(form))
            {
                dialog.Width = 710;

                if (dialog.ShowDialog() != DialogResult.OK)
                    return default(Option<ConsumedAppService>);
            }

            var imported = ImportAppService(form, container);

            if (imported == null)
                return default(Option<ConsumedAppService>);

            return new Option<ConsumedAppService>(imported);
        }

        /// <summary>
        /// Runs the import pipeline in order: get a file path, load the binary MSD, and ask for a
        /// name starting from the MSD's metadata name. Any null or missing value stops it and
        /// returns null.
        /// </summary>
        private ConsumedAppService ImportAppService(SelectAppServiceForm form, IFolder container)
        {
            HandlerInfo handlerInfo;
            var tempPath = Import(form, out handlerInfo);
            if (tempPath == null)
                return null;

            var msd = AppServiceImporter.LoadMsdBinary(tempPath);

            if (!msd.HasValue)
                return null;

            var msdValue = msd.Value; 
            var validName = AskUserForName(container, msdValue.Metadata.Name);

            if (!validName.HasValue)
                return null;

            var doc = new ConsumedAppService(container, msdValue, validName.Value);

            // Only a portal import fills handlerInfo, so only those documents with a non-empty app
            // id are marked as coming from the app store.
            if (handlerInfo != null && (!String.IsNullOrEmpty(handlerInfo.AppId)))
            {
                doc.FromAppStore = true;
                doc.AppStoreGuid = handlerInfo.AppId;
                doc.AppStoreVersionGuid = handlerInfo.VersionId;
                doc.AppStoreVersion = handlerInfo.Version;
            }

            Dialogs.Info("The App Service was successfully imported into your project.");

            return doc; 
        }

        /// <summary>
        /// Besides the base rules, the new name is checked against the project's module names using
        /// the named-document naming configuration.
        /// </summary>
        protected override bool CheckNewName(IFolder container, string newName)
        {
            if (!base.CheckNewName(container, newName)) 
                return false;

            return NameUtil.CheckNewName(NamedDocument.NameConfig, container.GetProject().GetModuleNames(), newName);
        }

        /// <summary>
        /// Returns a path to the MSD file, or null to abort. The out HandlerInfo stays null unless
        /// the app store source is used.
        /// </summary>
        private static string Import(SelectAppServiceForm form, out HandlerInfo handlerInfo)
        {
            handlerInfo = null;
            if (form.AppServiceSource == AppServiceSource.PortalApp)
            {
                if (string.IsNullOrEmpty(form.SelectedAppServiceId))
                    return null;

                // App store calls authenticate with the signed-in user's credentials from the
                // modeler container.
                var authentication = new AppStoreService.authentication
                    {
                        username = WindowsModeler.Container.MxID.UserName,
                        password = WindowsModeler.Container.MxID.Password
                    };
                var appStoreDataManager = new AppStoreDataManager(authentication,
                                                                  ModelerGui.Instance.AppStoreServiceName, 5);
                var app = appStoreDataManager.GetApp(form.SelectedAppServiceId);
                if (app == null)
                    return null;

                var appDownloader = new AppStoreAccountManager(WindowsModeler.Container.AppStoreContainer,
                                                               appStoreDataManager);

                // Describes the download for the account manager. SkipConfirm and PreserveFile are
                // set, and Download's return value is used as the file path.
                handlerInfo = new HandlerInfo();
                handlerInfo.Name = app.Name;
                handlerInfo.DownloadId = app.AppId;
                handlerInfo.AppId = app.AppId;
                handlerInfo.VersionId = app.AppId;
                handlerInfo.Version = app.VersionNumber;
                handlerInfo.Type = AppType.AppService;
                handlerInfo.FrameworkVersion = app.FrameworkVersion;
                handlerInfo.AppFileName = "";
                handlerInfo.PreserveFile = true;
                handlerInfo.SkipConfirm = true;
                return appDownloader.Download(handlerInfo);
            }
            if (form.AppServiceSource == AppServiceSource.File)
                return form.FilePath;
            if (form.AppServiceSource == AppServiceSource.Url)
                return DownloadMsd(form.AppUrl);
            
            return null;
        }

        /// <summary>
        /// Validates that the URL is non-empty and absolute, showing an error and returning null
        /// otherwise. It then downloads into a temporary file under a progress dialog.
        /// </summary>
        private static string DownloadMsd(string url)
        {
            if (url == "")
            {
                Dialogs.Error("The Msd URL is empty.");
                return null;
            }

            if (!Uri.IsWellFormedUriString(url, UriKind.Absolute))
            {
                Dialogs.Error("The Msd URL is not in the right format.");
                return null;
            }

            // GetTempFileName creates an empty file. The action deletes it before downloading into
            // the same path.
            string tempFile = Path.GetTempFileName();
            Dialogs.ProgressDo(string.Format("Reading from {0}...", url),
                               () =>
                               {
                                   File.Delete(tempFile);
                                   try
                                   {
                                       new WebClient().DownloadFile(url, tempFile);
                                   }
                                   catch (WebException ex)
                                   {
                                       var errorMessage =
                                           "An error occurred while retrieving the Msd document: " +
                                           ex.Message + "\nPlease check your internet connection.";
                                       Dialogs.Error(errorMessage);

                                       // The lambda assigns the captured local, so clearing it
                                       // here is what makes the method return null after a failed
                                       // download.
                                       tempFile = null;
                                   }
                               });
            return tempFile;
        }
    }
}
