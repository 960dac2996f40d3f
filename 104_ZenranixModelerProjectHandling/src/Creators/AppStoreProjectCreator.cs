/*
 * Downloads a Marketplace app package to a temporary file and imports it as a new project through
 * the package importer UI. The overload that takes only an app id builds the project settings
 * itself. The other overload takes a settings callback, so callers choose the name, the directory
 * and the IsSprintrProject flag. Control runs in order: look up the app, download it with
 * progress, build a CreateProjectConfig from the callback's settings, import, then delete the
 * temporary file. A lookup error or an unknown id throws ProjectCreationException, while a failed
 * download returns quietly without importing.
 */
using System;
using Zenranix.Modeler.AppStoreConnector.Proxies;
using Zenranix.Modeler.AppStoreIntegration;
using Zenranix.Modeler.Main;
using Zenranix.Modeler.ProjectHandling.Packages;
using Zenranix.Modeler.UIFramework;
using Zenranix.Modeler.UIFramework.Progress;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.ProjectHandling.Creators
{
	[Service]
	internal class AppStoreProjectCreator : IAppStoreProjectCreator
	{
		private readonly IDevSettingsProvider devSettingsProvider;

		private readonly IModelerSettingsManager modelerSettingsManager;

		private readonly IProjectPackageImporterUI projectPackageImporterUI;

		private readonly IAppStoreDataManagerFactory appStoreDataManagerFactory;

		private readonly IAppTemplateProviderFactory appTemplateProviderFactory;

		private readonly IFileSystem fileSystem;

		private readonly IProjectDirectoryHelper projectDirectoryHelper;

		public AppStoreProjectCreator(IDevSettingsProvider devSettingsProvider, IModelerSettingsManager modelerSettingsManager, IProjectPackageImporterUI projectPackageImporterUI, IAppStoreDataManagerFactory appStoreDataManagerFactory, IAppTemplateProviderFactory appTemplateProviderFactory, IFileSystem fileSystem, IProjectDirectoryHelper projectDirectoryHelper)
		{
			this.devSettingsProvider = devSettingsProvider;
			this.modelerSettingsManager = modelerSettingsManager;
			this.projectPackageImporterUI = projectPackageImporterUI;
			this.appStoreDataManagerFactory = appStoreDataManagerFactory;
			this.appTemplateProviderFactory = appTemplateProviderFactory;
			this.fileSystem = fileSystem;
			this.projectDirectoryHelper = projectDirectoryHelper;
		}

		public void CreateAppStoreProject(string appId)
		{
			// Settings are built only after the app has been fetched, because the name and
			// metadata come from it. IsSprintrProject is true unless dev mode is on and the
			// settings ask for new projects to be local; for example, with dev mode off it is true
			// whatever NewProjectsLocal says.
			Func<MxApp, AppSettings> getSettings = delegate(MxApp app)
			{
				AppSettings settings = new AppSettings
				{
					AppName = app.Name,
					AppMetaData = app.Metadata,
					IsSprintrProject = (!devSettingsProvider.IsDevModeEnabled || !modelerSettingsManager.Settings.NewProjectsLocal)
				};
				// Sprintr projects get a "-main" suffix: an app named Shop gives "Shop-main", and
				// a local one gives "Shop". The helper then makes that directory unique under the
				// default projects directory.
				string directoryName = app.Name + (settings.IsSprintrProject ? "-main" : "");
				settings.ProjectDirectory = projectDirectoryHelper.GetUniqueProjectDirectory(modelerSettingsManager.Settings.DefaultProjectsDirectory, directoryName);
				return settings;
			};
			CreateAppStoreProject(appId, getSettings, "Create App From Marketplace");
		}

		public void CreateAppStoreProject(string appId, Func<MxApp, AppSettings> getSettings, string processTitle)
		{
			MxApp appFromAppStore = GetAppFromAppStore(appId);
			if (appFromAppStore == null)
			{
				return;
			}
			// The download is written to this temporary path, which is removed once Import
			// returns.
			string tempFilePath = PathUtil.GetTempFileName();
			// Blocks on the async download inside ProgressUtil.Do. If the returned progress result
			// reports failure, no config is built and nothing is imported.
			if (ProgressUtil.Do("Downloading '" + appFromAppStore.Name + "'…", () => appStoreDataManagerFactory.Create(5).DownloadAsync(appFromAppStore.AppId, tempFilePath).GetAwaiter()
				.GetResult()).Failed)
			{
				return;
			}
			CreateProjectConfig config = CreateProjectConfig.Create(getSettings(appFromAppStore));
			projectPackageImporterUI.Import(tempFilePath, config, processTitle, isNewProject: true);
			fileSystem.DeleteFile(tempFilePath);
		}

		private MxApp GetAppFromAppStore(string appId)
		{
			MxApp mxApp;
			try
			{
				// Any exception from the lookup, including one raised while blocking on the async
				// call, is wrapped in ProjectCreationException with the original kept as the inner
				// exception.
				mxApp = ProgressUtil.Do("Connecting to Marketplace…", () => appTemplateProviderFactory.Create().GetAppAsync(appId).GetAwaiter().GetResult());
			}
			catch (Exception innerException)
			{
				throw new ProjectCreationException("An error occurred while connecting to the Marketplace.", innerException);
			}
			if (mxApp == null)
			{
				// A null app means the Marketplace has no app with that id. It is turned into an
				// exception, so this method does not return null to its caller.
				throw new ProjectCreationException("Could not find the Marketplace app with id: " + appId + ".");
			}
			return mxApp;
		}
	}
}
