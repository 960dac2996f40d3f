/*
 * Builds a ProjectFileOpenerUI for a given path by holding the services it was constructed with
 * and passing them, plus the path and the new-project flag, to a fresh opener. Each Create call
 * returns a separate opener, so per-open state such as the lock flag, metadata and load result is
 * not shared between opens, while the same service instances are handed to every opener.
 */
using Zenranix.Modeler.Analytics;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Core.Gui;
using Zenranix.Modeler.Core.VersionControl;
using Zenranix.Modeler.Main.FileSystems;
using Zenranix.Modeler.Operations;
using Zenranix.Modeler.OnlineServices;
using Zenranix.Modeler.Plugins;
using Zenranix.Modeler.ProjectHandling.Creators;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.SprintrConnector;
using Zenranix.Modeler.UIFramework.Progress;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.Progress;
using Zenranix.Modeler.Utility.Settings;
using Zenranix.Modeler.VersionControl;
using Zenranix.Modeler.VersionControl.Status;
using Zenranix.Modeler.Main;
using Zenranix.Modeler.UserManagement;

namespace Zenranix.Modeler.ProjectHandling.Openers
{
	[Service]
	internal class ProjectFileOpenerUIFactory : IProjectFileOpenerUIFactory
	{
		/// <summary>
		/// These fields mirror the opener's dependencies one to one; adding a dependency to the
		/// opener needs a field here, a constructor parameter and an argument in Create.
		/// </summary>
		private readonly ISignInManager signInManager;
		private readonly IProjectSaver projectSaver;
		private readonly IFileLocker fileLocker;
		private readonly IFileSystem fileSystem;
		private readonly ISprintrConnector sprintrConnector;
		private readonly IVersionControlManager versionControlManager;
		private readonly IOnlineServicesManager onlineServicesManager;
		private readonly IBaseFileCacheManager baseFileCacheManager;
		private readonly IDialogs dialogs;
		private readonly IModelerVersionProvider modelerVersionProvider;
		private readonly IFileSystemPluginRegistry fileSystemPluginRegistry;
		private readonly IProductNameProvider productNameProvider;
		private readonly IProjectFileInitializer projectFileInitializer;
		private readonly IProjectAnalyticsEventManager projectAnalyticsEventManager;
		private readonly IMainWindowManager mainWindowManager;
		private readonly IModelerSettingsManager modelerSettingsManager;
		private readonly IProjectFileMergerUI projectFileMergerUI;
		private readonly IProjectCloser projectCloser;
		private readonly IProjectManager projectManager;
		private readonly IPluginManager pluginManager;
		private readonly IStatusCacheManager statusCacheManager;
		private readonly IMarketRestrictions marketRestrictions;
		private readonly ITabbedEditorManager tabbedEditorManager;
		
		
		/// <summary>
		/// Each dependency is stored as received so that Create can forward it unchanged to every
		/// opener.
		/// </summary>
		public ProjectFileOpenerUIFactory(
			ISignInManager signInManager,
			IProjectSaver projectSaver,
			IFileLocker fileLocker,
			IFileSystem fileSystem,
			ISprintrConnector sprintrConnector,
			IVersionControlManager versionControlManager,
			IOnlineServicesManager onlineServicesManager,
			IBaseFileCacheManager baseFileCacheManager,
			IDialogs dialogs,
			IModelerVersionProvider modelerVersionProvider,
			ICrossPlatformYesNo crossPlatformYesNo,
			IFileSystemPluginRegistry fileSystemPluginRegistry,
			IProductNameProvider productNameProvider,
			IProjectFileInitializer projectFileInitializer,
			IProjectAnalyticsEventManager projectAnalyticsEventManager,
			IMainWindowManager mainWindowManager,
			IModelerSettingsManager modelerSettingsManager,
			IProjectFileMergerUI projectFileMergerUI,
			IProjectCloser projectCloser,
			IProjectManager projectManager,
			IPluginManager pluginManager,
			IStatusCacheManager statusCacheManager,
			IMarketRestrictions marketRestrictions,
			ITabbedEditorManager tabbedEditorManager)
		{
			this.signInManager = signInManager;
			this.projectSaver = projectSaver;
			this.fileLocker = fileLocker;
			this.fileSystem = fileSystem;
			this.sprintrConnector = sprintrConnector;
			this.versionControlManager = versionControlManager;
			this.onlineServicesManager = onlineServicesManager;
			this.baseFileCacheManager = baseFileCacheManager;
			this.dialogs = dialogs;
			this.modelerVersionProvider = modelerVersionProvider;
			this.fileSystemPluginRegistry = fileSystemPluginRegistry;
			this.productNameProvider = productNameProvider;
			this.projectFileInitializer = projectFileInitializer;
			this.projectAnalyticsEventManager = projectAnalyticsEventManager;
			this.mainWindowManager = mainWindowManager;
			this.modelerSettingsManager = modelerSettingsManager;
			this.projectFileMergerUI = projectFileMergerUI;
			this.projectCloser = projectCloser;
			this.projectManager = projectManager;
			this.pluginManager = pluginManager;
			this.statusCacheManager = statusCacheManager;
			this.marketRestrictions = marketRestrictions;
			this.tabbedEditorManager = tabbedEditorManager;
		}
		
		/// <summary>
		/// isNewProject defaults to false, which opens an existing file; passing true makes the
		/// opener convert without prompting and report the open as a new project. Arguments are
		/// positional, so their order must match the opener constructor, where marketRestrictions
		/// comes before tabbedEditorManager.
		/// </summary>
		public IProjectFileOpenerUI Create(string projectFilePath, bool isNewProject = false)
		{
			return new ProjectFileOpenerUI(signInManager, projectSaver, fileLocker, fileSystem, sprintrConnector, versionControlManager, onlineServicesManager, baseFileCacheManager, dialogs, modelerVersionProvider, fileSystemPluginRegistry, productNameProvider, projectFileInitializer, projectAnalyticsEventManager, mainWindowManager, modelerSettingsManager, projectFileMergerUI, projectCloser, projectManager, pluginManager, statusCacheManager, marketRestrictions, tabbedEditorManager, projectFilePath, isNewProject);
		}
	}
}
