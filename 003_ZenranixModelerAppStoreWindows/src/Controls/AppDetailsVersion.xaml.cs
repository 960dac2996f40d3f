/*
 * Shows one release of an app: name with version, notes, logo and publish date. A click on the
 * download control starts a download through the GUI manager. Salesforce connector versions get a
 * "Connect" label and show their own version in place of a framework version. A download click
 * builds a HandlerInfo from the version. For types other than the connector, it first looks up the
 * package number behind a progress indicator. It then hands the HandlerInfo to
 * guiManager.Download, whether or not that lookup succeeded.
 */
using System.Windows.Input;
using Zenranix.Modeler.AppStoreConnector;
using Zenranix.Modeler.AppStoreConnector.PackagesApi;
using Zenranix.Modeler.AppStoreConnector.Proxies;
using Zenranix.Modeler.UIFramework;
using Zenranix.Modeler.UIFramework.Progress;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.WindowsShell;
using AppType = Zenranix.Modeler.AppStoreConnector.Proxies.AppType;

namespace Zenranix.Modeler.AppStore.Windows.Controls
{
    public partial class AppDetailsVersion
    {
        private static readonly Utility.Logging.ILogger logger = Utility.Logging.LogManager.GetCurrentClassLogger();
        private readonly AppStoreGuiManager guiManager;
        private readonly MxVersion version;
        private bool collapsed = true;

        public AppDetailsVersion(AppStoreGuiManager guiManager, MxVersion version)
        {
            InitializeComponent();

            this.guiManager = guiManager;
            this.version = version;

            // For example, Name "Foo" and Version "1.2.0" give "Foo v1.2.0".
            txtName.Text = version.Name + " v" + version.Version;
            if (version.Notes == "")
            {
                txtNotes.Visibility = System.Windows.Visibility.Collapsed;
            }

            // The button text and the version label below both depend on this one type check.
            lblDownloadButton.Content = version.Type == AppType.SalesforceConnector ? "Connect" : "Download";

            if (version.Type == AppType.SalesforceConnector)
            {
                lblFrameworkVersion.Text = "App Version:";
                txtFrameworkVersion.Text = version.Version;
            }
            else
            {
                lblFrameworkVersion.Text = "Zenranix Version:";
                txtFrameworkVersion.Text = version.FrameworkVersion;
            }

            txtNotes.Text = version.Notes;
            imgLogo.Source = ImageUrlUtil.FromUrl(version.LogoUrl);
            // ToShortDateString formats with the current culture's short date pattern.
            txtReleaseDate.Text = version.PublishDate.ToShortDateString();
        }

        /// <summary>
        /// collapsed starts true, so the first click removes the cap and the next one restores 100.
        /// </summary>
        private void txtNotes_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            if (collapsed)
            {
                txtNotes.MaxHeight = int.MaxValue;
            }
            else
            {
                txtNotes.MaxHeight = 100;
            }

            collapsed = !collapsed;
        }

        private void txtDownload_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            var handlerInfo = new HandlerInfo();
            handlerInfo.Name = version.Name;
            // DownloadId and VersionId both take VersionId, and FilePath and AppFileName both take
            // SourceFileName.
            handlerInfo.DownloadId = version.VersionId;
            handlerInfo.AppId = version.AppId;
            handlerInfo.VersionId = version.VersionId;
            handlerInfo.Version = version.Version;
            handlerInfo.Type = version.Type;
            handlerInfo.FrameworkVersion = version.FrameworkVersion;
            handlerInfo.FilePath = version.SourceFileName;
            handlerInfo.AppFileName = version.SourceFileName;

            if (handlerInfo.Type != AppType.SalesforceConnector)
            {
                // Blocks the UI thread with GetAwaiter().GetResult() inside ProgressUtil.Do. The
                // returned result carries Successful, Value, ErrorMessage and Exception.
                var infoResult = ProgressUtil.Do("Getting app information…",
                    () => guiManager.DataManager.GetPackageVersionInfoAsync(handlerInfo.AppId).GetAwaiter().GetResult());
                if (infoResult.Successful)
                {
                    handlerInfo.PackageId = infoResult.Value.App.AppNumber.ToString();
                }
                else
                {
                    // On failure PackageId stays unset and the error is only logged; the download
                    // below still runs.
                    logger.Log(Utility.Logging.LogLevel.Error, infoResult.ErrorMessage, infoResult.Exception);
                }
            }

            guiManager.Download(handlerInfo);
        }
    }
}
