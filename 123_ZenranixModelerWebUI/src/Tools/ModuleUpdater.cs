/*
 * A service that updates a module to its newest App Store version. UpdateModule signs in first and
 * stops without a message if sign-in fails. It then fetches all versions for the App Store id
 * under a progress indicator and takes the first one as the latest. If no version comes back, it
 * shows an info dialog through the GUI thread executor. Otherwise it turns that version into a
 * HandlerInfo and passes it to the App Store importer UI.
 */
using Zenranix.Modeler.AppStoreConnector;
using Zenranix.Modeler.AppStoreConnector.Proxies;
using Zenranix.Modeler.AppStoreIntegration;
using Zenranix.Modeler.Core.Gui;
using Zenranix.Modeler.Core.View.AppStore;
using Zenranix.Modeler.UIFramework;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.UserManagement;
using System.Linq;
using Zenranix.Common;

namespace Zenranix.Modeler.WebUI.Tools
{
	[Service]
	public class ModuleUpdater : IModuleUpdater
	{
		private readonly ISignInManager signInManager;
		private readonly IAppStoreDataManagerFactory dataManagerFactory;
		private readonly IAppStoreAppImporterUI appStoreAppImporterUI;
		private readonly IGuiThreadExecutor guiThreadExecutor;

		private AppStoreDataManager dataManager;

		/// <summary>
		/// The data manager is created on first access and then kept in dataManager for later
		/// calls. The factory receives the argument 5.
		/// </summary>
		private AppStoreDataManager DataManager => dataManager ?? (dataManager = dataManagerFactory.Create(5));

		public ModuleUpdater(ISignInManager signInManager, IAppStoreDataManagerFactory dataManagerFactory, IAppStoreAppImporterUI appStoreAppImporterUI, IGuiThreadExecutor guiThreadExecutor)
		{
			this.signInManager = signInManager;
			this.dataManagerFactory = dataManagerFactory;
			this.appStoreAppImporterUI = appStoreAppImporterUI;
			this.guiThreadExecutor = guiThreadExecutor;
		}

		public void UpdateModule(int packagedId, string appstoreId, string description)
		{
			if (!signInManager.SignIn())
				return;

			// The first entry returned counts as the latest version. An empty list gives null,
			// which the next check handles.
			var latestVersion = Zenranix.Modeler.UIFramework.Progress.ProgressUtil.Do($"Determining latest version for {description}",
				() => DataManager.GetAllVersions(appstoreId)).FirstOrDefault();
			if (latestVersion == null)
			{
				this.guiThreadExecutor.Execute(() => {
					Dialogs.Info($"Cannot determine latest version of {description}.");
				});
				return;
			}

			appStoreAppImporterUI.ImportAppStoreApp(CreateHandlerInfo(packagedId, latestVersion));
		}

		/// <summary>
		/// DownloadId and AppId both take the version's AppId, and AppFileName and FilePath both
		/// take SourceFileName. PackageId is the integer as text, so 42 becomes "42".
		/// </summary>
		private static HandlerInfo CreateHandlerInfo(int packagedId, MxVersion latestVersion)
		{
			return new HandlerInfo
			{
				Name = latestVersion.Name,
				DownloadId = latestVersion.AppId,
				AppId = latestVersion.AppId,
				VersionId = latestVersion.VersionId,
				Type = latestVersion.Type,
				FrameworkVersion = latestVersion.FrameworkVersion,
				AppFileName = latestVersion.SourceFileName,
				FilePath = latestVersion.SourceFileName,
				Version = latestVersion.Version,
				PackageId = packagedId.ToString()
			};
		}
	}
}
