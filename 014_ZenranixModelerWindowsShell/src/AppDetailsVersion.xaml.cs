/*
 * Renders one release of an app: name and version, notes, logo, publish date, and a version line
 * whose label and value depend on whether the app type is a service. Clicking the notes toggles
 * their height cap, and clicking download copies the release fields into a HandlerInfo and passes
 * it to the account manager.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace Zenranix.Modeler.WindowsShell
{
	public partial class AppDetailsVersion : UserControl
	{
		private readonly AppStoreGuiManager guiManager;
		private readonly MxVersion version;

		/// <summary>
		/// Starts true, so the first click on the notes lifts the 100 cap.
		/// </summary>
		private bool collapsed = true;

		public AppDetailsVersion(AppStoreGuiManager guiManager, MxVersion version)
		{
			InitializeComponent();

			this.guiManager = guiManager;
			this.version = version;

			txtName.Text = version.Name + " v" + version.Version;
			if (version.Notes == "")
				txtNotes.Visibility = Visibility.Hidden;
			lblDownloadButton.Content = version.Type == AppType.AppService ?
				"Connect" : "Download";

			// For a service the line shows the app's own version; otherwise it shows the framework
			// version it was built for.
			if (version.Type == AppType.AppService)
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
			txtReleaseDate.Text = version.PublishDate.ToShortDateString();
		}

		private void txtNotes_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
		{
			if (collapsed)
				txtNotes.MaxHeight = int.MaxValue;
			else
				txtNotes.MaxHeight = 100;
			collapsed = !collapsed;
		}

		private void txtDownload_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
		{
			// DownloadId and VersionId both take VersionId, and FilePath and AppFileName both take
			// SourceFileName.
			var data = new HandlerInfo();
			data.Name = version.Name;
			data.DownloadId = version.VersionId;
			data.AppId = version.AppId;
			data.VersionId = version.VersionId;
			data.Version = version.Version;
			data.Type = version.Type;
			data.FrameworkVersion = version.FrameworkVersion;
            data.FilePath = version.SourceFileName;
            data.AppFileName = version.SourceFileName;
			
			guiManager.AccountManager.Download(data);
		}
	}
}
