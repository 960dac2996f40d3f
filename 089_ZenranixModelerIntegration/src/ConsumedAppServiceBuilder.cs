/*
 * Creates a consumed app service from the App Store, a file or a URL. App Store imports are handed
 * to the App Store downloader. For the other two sources, the Msd bytes are read or downloaded and
 * loaded, the user is asked for a name with the Msd's name suggested, and SetMsd then builds the
 * connector module. Null is returned when loading yields no Msd or the name dialog returns no
 * value.
 */
using System;
using Zenranix.Common;
using Zenranix.Modeler.AppStoreConnector;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.UIFramework;
using Zenranix.Modeler.UIFramework.Progress;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Integration
{
    [Service]
    public class ConsumedAppServiceBuilder : IConsumedAppServiceBuilder
    {
        private readonly IMsdLoader msdLoader;

        public ConsumedAppServiceBuilder([NotNull] IMsdLoader msdLoader)
        {
            this.msdLoader = msdLoader ?? throw new ArgumentNullException("msdLoader");
        }

        public ConsumedAppService ImportAppService(IFolder folder, string suggestedName, AppServiceSource appServiceSource, string source)
        {
            // In this branch the suggested name is not used; the source is passed straight to the
            // downloader.
            if (appServiceSource == AppServiceSource.AppStore)
            {
                return AppStoreAppServiceDownloader.Instance.DownloadFromAppstoreCaroussel(folder, source);
            }

            var consumedAppService = new ConsumedAppService(folder, suggestedName);
            // For the File source, source is a path; otherwise it is treated as an Msd URL.
            var msdBytes = appServiceSource == AppServiceSource.File ? System.IO.File.ReadAllBytes(source) : DownloadMsd(source);
            var msd = msdLoader.LoadBytes(consumedAppService, msdBytes, false);
            if (msd == null)
                return null;

            var name = AskName(folder, msd.Metadata.Name);
            if (!name.HasValue)
                return null;

            // The rename happens before SetMsd because the connector module is created with, and
            // later found by, the service's name.
            consumedAppService.Rename(ActionMode.CheckAndDo, name.Value);
            consumedAppService.SetMsd(msd);
            return consumedAppService;
        }

        private Option<string> AskName(IFolder folder, string suggestedName)
        {
            var viewParameters = new ViewParameters();
            viewParameters.AddParameter("Folder", folder);
            viewParameters.AddParameter("SuggestedName", suggestedName);
            return (Option<string>)ViewFactory.CreateView(ViewType.AskNameDialog, viewParameters);
        }

        /// <summary>
        /// Returns null after showing an error when the URL is empty, not absolute and well-formed,
        /// or the download raises a WebException.
        /// </summary>
        private byte[] DownloadMsd(string url)
        {
            if (url == "")
            {
                Dialogs.Error("The Msd URL is empty.");
                return null;
            }
            if (System.Uri.IsWellFormedUriString(url, UriKind.Absolute) == false) {
                Dialogs.Error("The Msd URL is not in the right format.");
                return null;
            }

            return ProgressUtil.Do("Reading from " + url + "...", () => {
                try {
                    var webClient = new System.Net.WebClient();
                    return webClient.DownloadData(url);
                } catch (System.Net.WebException ex) {
                    Dialogs.Error("An error occurred while retrieving the Msd document: " + ex.Message + "\nPlease check your internet connection.");
                    return null;
                }
            });
        }
    }
}
