/*
 * Holds the modeler's user preferences, writes them to JSON and reads them back, and keeps per-app
 * settings keyed by project file path. The constructor fills in defaults. LoadFromJson lays a
 * saved file over those defaults and then runs upgrade steps chosen by the stored serialization
 * version, and SaveToJson stamps the current version before writing. Per-app entries live in one
 * case-insensitive dictionary: accessors that write, or that hand out per-app parts, create the
 * entry on first use and seed it from the newest older installed version, while plain lookups
 * return fallbacks without creating it. Several setters raise change events so open views can
 * react.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using Zenranix.Common;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Core.Find;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Settings;
using Zenranix.Modeler.Theming;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.Network;
using Zenranix.Modeler.Utility.Security;
using Zenranix.Modeler.VersionControl.Api;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Zenranix.Modeler.Utility.Versioning;
using ZenranixModeler = Zenranix.Modeler;
using VersionUtil = Zenranix.Modeler.Utility.Versioning.VersionUtil;

namespace Zenranix.Modeler.Main
{
	/// <summary>
	/// User preferences for the modeler
	/// </summary>
	public class ModelerSettings
	{
		/// <summary>
		/// Written by SaveToJson and compared in LoadFromJson. When a new upgrade step is added,
		/// this must rise to match its threshold, or files saved afterwards will go through that
		/// step again on every load.
		/// </summary>
		private const int CURRENT_SERIALIZATION_VERSION = 6;
		private const int DEFAULT_TAB_LIMIT = 15;

		public const bool DEFAULT_MAIN_WINDOW_MAXIMIZED = true;
		public const int DEFAULT_MAIN_WINDOW_LEFT = 100;
		public const int DEFAULT_MAIN_WINDOW_TOP = 100;
		public const int DEFAULT_MAIN_WINDOW_WIDTH = 1280;
		public const int DEFAULT_MAIN_WINDOW_HEIGHT = 768;

		/// <summary>
		/// Used only by the GradleLocation setter, to check that a directory exists.
		/// </summary>
		private readonly IFileSystem fileSystem;
		/// <summary>
		/// Source of the settings stored by other installed versions, read when a per-app entry is
		/// first created.
		/// </summary>
		private readonly IModelerSettingsManager modelerSettingsManager;
		/// <summary>
		/// Encrypts a plain proxy password found in files older than version 3.
		/// </summary>
		private readonly IDataProtector dataProtector;
		private readonly IJdkLocationService jdkLocationService;
		private readonly IGradleLocationService gradleLocationService;

		private int autoCheckDelay;

		private string gradleLocation;

		private Theme? themeName;

		private bool enableTabLimit;
		private int tabLimit;
		/// <summary>
		/// The constructor leaves this at 0, so a file without this key runs every upgrade step in
		/// LoadFromJson.
		/// </summary>
		[JsonProperty("SerializationVersion")]
		private int serializationVersion;
		/// <summary>
		/// Keyed by project file path with a case-insensitive comparer; locked only while an entry
		/// is looked up or created in GetOrCreateProjectSettings.
		/// </summary>
		[JsonProperty("ProjectSpecificSettings")]
		private readonly Dictionary<string, ModelerProjectSettings> projectSpecificSettings;
		/// <summary>
		/// Most recent first, and trimmed to at most MAX_RECENT_PROJECTS entries by
		/// AddRecentProject.
		/// </summary>
		[JsonProperty("RecentProjects")]
		private readonly List<string> recentProjects;

		private bool showErrors;
		private bool showWarnings;
		private bool showDeprecations;
		private bool showProblemHighlightsInEditor;
		private bool enableRecommenderInLogicEditors;
		private bool enableRecommenderInWorkflowEditors;
		private bool enableRecommenderInPageEditors;
		private bool enableMaiaWorkflowGeneration;
		private bool enableMaiaPageGeneration;
		private bool enableStartWithMaia;
		private bool enableMaiaExplain;

		/// <summary>
		/// A format string in which {0} is the base file and {1} the user's file; the quotes keep a
		/// path with spaces as one argument.
		/// </summary>
		private const string DEFAULT_FILE_COMPARISON_ARGS = "/base:\"{0}\" /mine:\"{1}\"";
		private const int MAX_RECENT_PROJECTS = 20;

		public event Action AutoCheckDelayChanged;

		public int AutoCheckDelay
		{
			get => autoCheckDelay;
			set
			{
				// Raises AutoCheckDelayChanged on every assignment, even when the value is the
				// same.
				autoCheckDelay = value;
				this.AutoCheckDelayChanged?.Invoke();
			}
		}

		public WindowLayout MainWindowLayout { get; }

		public string DefaultProjectsDirectory { get; set; }

		public bool DefaultAutoFill { get; set; }

		public Dictionary<ZenranixModeler.Settings.JavaVersion, string> JdkLocations { get; set; }

		public string GradleLocation
		{
			get => gradleLocation;
			set
			{
				// A value that is not an existing directory is ignored and the previous value is
				// kept, so this can stay null after construction if no default location is found.
				if (fileSystem.DirectoryExists(value))
					gradleLocation = value;
			}
		}

		public bool EnableRunOptimizations { get; set; }

		public bool EnableBundleOptimizations { get; set; }

		public bool EnableGradleSync { get; set; }

		public bool EnableWatchman { get; set; }

		public bool UseCustomReposForGradle { get; set; }

		public string CustomReposForGradle { get; set; }

		public string ExtraGradleArguments { get; set; }

		public bool KeepActiveDocumentSelected { get; set; }

		public bool LimitToCurrentTab { get; set; }

		public bool IsFirstTimeUser { get; set; }

		public string EncryptedRefreshToken { get; set; }

		public string ProxyUserName { get; set; }

		public string EncryptedProxyPassword { get; set; }

		/// <summary>
		/// The attribute lets the serializer use the non-public setter, which other classes cannot
		/// call.
		/// </summary>
		[JsonProperty("RecentCommitMessages")]
		public IList<string> RecentCommitMessages { get; private set; }

		public Dictionary<string, ToolboxTabMode> ToolboxTabViewMode { get; }
		public WorkspaceSettings WorkspaceSettings { get; }

		public bool ShowErrors
		{
			get => showErrors;
			set
			{
				// The error-view flags raise ErrorViewSettingsChanged only on a real change, so
				// assigning the current value stays silent.
				if (value == showErrors)
				{
					return;
				}
				showErrors = value;
				ErrorViewSettingsChanged?.Invoke();
			}
		}

		public bool ShowWarnings
		{
			get => showWarnings;
			set
			{
				if (value == showWarnings)
				{
					return;
				}
				showWarnings = value;
				ErrorViewSettingsChanged?.Invoke();
			}
		}

		public bool ShowDeprecations
		{
			get => showDeprecations;
			set
			{
				if (value == showDeprecations)
				{
					return;
				}
				showDeprecations = value;
				ErrorViewSettingsChanged?.Invoke();
			}
		}

		public bool ShowProblemHighlightsInEditor
		{
			get => showProblemHighlightsInEditor;
			set
			{
				if (value == showProblemHighlightsInEditor)
				{
					return;
				}
				showProblemHighlightsInEditor = value;
				ErrorViewSettingsChanged?.Invoke();
			}
		}

		/// <summary>
		/// TabLimit and EnableTabLimit share TabLimitSettingsChanged, which is raised only when the
		/// new value differs.
		/// </summary>
		public int TabLimit
		{
			get => tabLimit;
			set
			{
				if (value != tabLimit)
				{
					tabLimit = value;
					TabLimitSettingsChanged?.Invoke();
				}
			}
		}

		public bool EnableTabLimit
		{
			get => enableTabLimit;
			set
			{
				if (value != enableTabLimit)
				{
					enableTabLimit = value;
					TabLimitSettingsChanged?.Invoke();
				}
			}
		}

		public bool ShowCompletedStories { get; set; }

		public string FileComparisonExe { get; set; }

		public string FileComparisonArgs { get; set; }

		public bool ShowProjectLoadLog { get; set; }

		public bool NewProjectsLocal { get; set; }

		public bool SendAnalyticsEvents { get; set; } = true;
		public bool ShowFeedbackSurveyPeriodically { get; set; } = true;

		public bool ShowAntivirusExclusionSuggestions { get; set; } = true;

		public WebViewSoftwareRenderingMode EnforceWebViewSoftwareRenderingMode { get; set; } =
			WebViewSoftwareRenderingMode.Auto;

		public bool EnjoyWebToolbox { get; set; } = true;

		public bool OverrideDtapEnvironment { get; set; }

		public DtapEnvironment DtapEnvironment { get; set; }

		public bool Impersonate { get; set; }

		public string ImpersonateVersion { get; set; }

		public bool StartInDevMode { get; set; }

		public bool EnablePrivateVersionControl { get; set; }

		public bool EnableGitPrivateVersionControl { get; set; }

		public bool EnableAutoGitOptimization { get; set; }

		public int NumberOfCommitsForGitOptimization { get; set; }

		public bool TruncateLongValuesInChangesPane { get; set; }

		public bool ShowWebModelerSyncMessage { get; set; }

		public bool EnableZenranixAssist { get; set; }

		public bool DisableZenranixAssistUntilNextLaunch { get; set; }

		public bool ShowZenranixAssistBestPracticeBotRecommendationsInEditor { get; set; }

		public bool RunZenranixAssistBestPracticeBotOnAppOpen { get; set; }

		public bool GenerateFullJavaDebugInfo { get; set; }

		public bool ShowZenranixAssistPredefinedVariablesSuggestions { get; set; }

		public int ZenranixAssistSuggestionThreshold { get; set; }

		public bool ShowZenranixAssistPerformanceBotRecommendationsInEditor { get; set; }

		public bool ZenranixAssistSignInNotificationDisplayed { get; set; }

		public bool ZenranixAssistImprovementsNotificationDisplayed { get; set; }

		public bool EnableZenranixAssistNotificationDisplayed { get; set; }

		public bool EnableNewProjectExplorer { get; set; }

		public bool EnableNewToolbox { get; set; }

		public bool EnableFineGrainedConflictResolution { get; set; }

		public event Action RecommenderStatusInLogicEditorsChanged;
		public bool EnableRecommenderInLogicEditors
		{
			get => enableRecommenderInLogicEditors;
			set
			{
				// Unlike the error-view flags, the recommender and generation flags raise their
				// event on every assignment, equal or not.
				enableRecommenderInLogicEditors = value;
				this.RecommenderStatusInLogicEditorsChanged?.Invoke();
			}
		}

		public event Action RecommenderStatusInWorkflowEditorChanged;
		public bool EnableRecommenderInWorkflowEditor
		{
			get => enableRecommenderInWorkflowEditors;
			set
			{
				enableRecommenderInWorkflowEditors = value;
				this.RecommenderStatusInWorkflowEditorChanged?.Invoke();
			}
		}

		public event Action RecommenderStatusInPageEditorsChanged;
		public bool EnableRecommenderInPageEditors
		{
			get => enableRecommenderInPageEditors;
			set
			{
				enableRecommenderInPageEditors = value;
				this.RecommenderStatusInPageEditorsChanged?.Invoke();
			}
		}

		public bool ShowWorkflowGettingStarted { get; set; }

		public bool ShowWorkflowBoundaryEventTypeChangeWarning { get; set; }

		public bool ShowWorkflowAssociationGenerated { get; set; }

		public bool UseBetaMappingEditor { get; set; }

		public bool EnableDataFiltersDefault { get; set; }

		public bool UseModernizedExpressionEditor { get; set; }

		public bool PublishGraphQL { get; set; }

		public bool EnableNativePackager { get; set; }

		public bool EnableServiceWorker { get; set; }

		public bool EnableSafariContextMenu { get; set; }

		public int StylingNodeVisibilityMode { get; set; }

		public bool EnforceSoftwareRenderMode { get; set; }

		public string UILanguageCode { get; set; }

		public bool EnableOnlineSyncMode { get; set; }

		public bool EnableWebStructureMode { get; set; }

		public bool EnableWebAppExplorer { get; set; }

		public bool EnableMaiaDomainModelGeneration { get; set; }

		public bool EnableMaiaOqlGeneration { get; set; }

		public GoToDialogFilterPreferences GoToDialogFilterPreferences { get; set; }

		public event Action MaiaWorkflowGenerationStatusChanged;
		public bool EnableMaiaWorkflowGeneration
		{
			get => enableMaiaWorkflowGeneration;
			set
			{
				enableMaiaWorkflowGeneration = value;
				this.MaiaWorkflowGenerationStatusChanged?.Invoke();
			}
		}

		public event Action MaiaPageGenerationStatusChanged;
		public bool EnableMaiaPageGeneration
		{
			get => enableMaiaPageGeneration;
			set
			{
				enableMaiaPageGeneration = value;
				this.MaiaPageGenerationStatusChanged?.Invoke();
			}
		}

		public event Action MaiaExplainStatusChanged;
		public bool EnableStartWithMaia
		{
			get => enableStartWithMaia;
			set
			{
				// EnableStartWithMaia and EnableMaiaExplain both raise MaiaExplainStatusChanged,
				// so a listener on that event cannot tell which flag changed.
				enableStartWithMaia = value;
				this.MaiaExplainStatusChanged?.Invoke();
			}
		}

		public bool EnableMaiaExplain
		{
			get => enableMaiaExplain;
			set
			{
				enableMaiaExplain = value;
				this.MaiaExplainStatusChanged?.Invoke();
			}
		}

		public bool EnableAIGeneratedTranslation { get; set; }

		public bool EnableModernizedSystemTextsEditor { get; set; }

		public bool EnableWebErrorsPane { get; set; }

		public Theme? ThemeName
		{
			// Off Windows the getter reports null and the setter drops the value, so a theme that
			// is loaded or set on another platform is not kept.
			get => System.Runtime.InteropServices.RuntimeInformation.IsOSPlatform(System.Runtime.InteropServices.OSPlatform.Windows) ? themeName : null;
			set
			{
				if (System.Runtime.InteropServices.RuntimeInformation.IsOSPlatform(System.Runtime.InteropServices.OSPlatform.Windows)) themeName = value;
			}
		}

		internal ModelerSettings(
			IFileSystem fileSystem,
			IModelerSettingsManager modelerSettingsManager,
			IDataProtector dataProtector,
			IJdkLocationService jdkLocationService,
			IGradleLocationService gradleLocationService)
		{
			// The services are stored before any property setter runs, because the GradleLocation
			// setter below needs fileSystem.
			this.fileSystem = fileSystem;
			this.modelerSettingsManager = modelerSettingsManager;
			this.dataProtector = dataProtector;
			this.jdkLocationService = jdkLocationService;
			this.gradleLocationService = gradleLocationService;

			autoCheckDelay = 50;

			DefaultProjectsDirectory = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), "Zenranix");

			DefaultAutoFill = true;
			// Defaults come from the location services; ConvertToVersion6 asks the JDK service
			// again when an older file is upgraded.
			JdkLocations = jdkLocationService.FindDefaultJdkLocations();
			// Goes through the setter, so the detected location is kept only if that directory
			// exists.
			GradleLocation = gradleLocationService.FindDefaultGradleLocation();
			EnableGradleSync = true;
			UseCustomReposForGradle = false;
			// Two repository entries separated by a newline.
			CustomReposForGradle = "gradlePluginPortal()\nmavenCentral()";
			ExtraGradleArguments = "";
			EnableRunOptimizations = true;
			EnableBundleOptimizations = true;

			KeepActiveDocumentSelected = true;
			LimitToCurrentTab = false;
			// Set through the property, but no handlers can be attached yet, so no event is
			// raised.
			ShowProblemHighlightsInEditor = true;
			MainWindowLayout = new WindowLayout(
				DEFAULT_MAIN_WINDOW_LEFT,
				DEFAULT_MAIN_WINDOW_TOP,
				DEFAULT_MAIN_WINDOW_WIDTH,
				DEFAULT_MAIN_WINDOW_HEIGHT,
				DEFAULT_MAIN_WINDOW_MAXIMIZED);

			IsFirstTimeUser = true;

			// Case-insensitive, so paths that differ only in letter case share one per-app entry.
			projectSpecificSettings = new Dictionary<string, ModelerProjectSettings>(StringComparer.InvariantCultureIgnoreCase);
			ProxyUserName = "";
			EncryptedProxyPassword = "";
			recentProjects = [];

			ShowErrors = true;
			ShowCompletedStories = false;
			ShowWarnings = true;
			ShowDeprecations = true;
			// A fixed Windows path used as the default comparison tool.
			FileComparisonExe = @"C:\Program Files\TortoiseGit\bin\TortoiseGitMerge.exe";
			FileComparisonArgs = DEFAULT_FILE_COMPARISON_ARGS;
			RecentCommitMessages = new List<string>();
			ShowProjectLoadLog = false;
			NewProjectsLocal = true;

			OverrideDtapEnvironment = false;
			DtapEnvironment = DtapEnvironment.D;
			Impersonate = false;
			ImpersonateVersion = "";
			StartInDevMode = false;
			ShowWebModelerSyncMessage = true;
			EncryptedRefreshToken = "";
			EnableZenranixAssist = true;
			ShowZenranixAssistBestPracticeBotRecommendationsInEditor = true;
			RunZenranixAssistBestPracticeBotOnAppOpen = true;
			ShowZenranixAssistPredefinedVariablesSuggestions = false;
			ZenranixAssistSuggestionThreshold = 0;
			ShowZenranixAssistPerformanceBotRecommendationsInEditor = true;
			EnableNewProjectExplorer = true;
			EnableNewToolbox = true;
			EnableFineGrainedConflictResolution = true;
			// Some flags here are set through their fields and others through their setters; with
			// no handlers attached yet, neither way raises an event.
			enableRecommenderInLogicEditors = true;
			enableRecommenderInWorkflowEditors = true;
			EnableRecommenderInPageEditors = true;
			enableStartWithMaia = true;
			enableMaiaPageGeneration = false;
			enableMaiaExplain = true;
			ShowWorkflowGettingStarted = true;
			ShowWorkflowAssociationGenerated = true;
			ShowWorkflowBoundaryEventTypeChangeWarning = true;
			EnableMaiaWorkflowGeneration = false;
			UseBetaMappingEditor = false;
			EnableDataFiltersDefault = false;
			EnableNativePackager = true;
			EnableServiceWorker = false;
			EnableSafariContextMenu = false;
			StylingNodeVisibilityMode = 3;
			ToolboxTabViewMode = [];
			EnableAutoGitOptimization = true;
			NumberOfCommitsForGitOptimization = 10;
			TruncateLongValuesInChangesPane = true;
			WorkspaceSettings = new WorkspaceSettings();
			EnableWarningBeforeUpdatingMarketPlaceModule = true;
			AutoGitFetchInterval = 3;
			EnableAutoGitFetch = true;
			EnableGitDefaultAuth = false;
			UILanguageCode = "en-US";
			DefaultPullMode = PullMode.Merge;
			NoWarningAboutGitVersion = false;
			// True only when running on macOS.
			UseModernizedExpressionEditor = System.Runtime.InteropServices.RuntimeInformation.IsOSPlatform(System.Runtime.InteropServices.OSPlatform.OSX);
			EnableAutoSave = false;
			GenerateFullJavaDebugInfo = false;
			EnableTabLimit = true;
			// Both tab-limit values go through setters that compare against the current field
			// before storing.
			TabLimit = DEFAULT_TAB_LIMIT;
			EnableModernizedSystemTextsEditor = true;

			WelcomePageReadInVersion = string.Empty;
			EnableMaiaDomainModelGeneration = true;
			EnableHistoryNavigation = true;
		}

		internal string SaveToJson()
		{
			// Stamped just before serializing, so the written file always claims the current
			// format; an object loaded from an older file counts as current only once it is saved.
			serializationVersion = CURRENT_SERIALIZATION_VERSION;
			// With default settings the serializer writes every public readable property, computed
			// ones included, plus the non-public members marked with JsonProperty.
			return JsonConvert.SerializeObject(this);
		}

		internal void LoadFromJson(string json)
		{
			// Lays the file over the defaults the constructor set, so keys missing from the file
			// keep their defaults. Loading goes through the setters, so rules such as the
			// GradleLocation directory check and the Windows-only theme apply to loaded values as
			// well.
			JsonConvert.PopulateObject(json, this);

			// Replaces the older unquoted form of the comparison arguments with the quoted
			// default; any other custom value is left as it is.
			if (FileComparisonArgs == "/base:{0} /mine:{1}")
				FileComparisonArgs = DEFAULT_FILE_COMPARISON_ARGS;

			// Steps add up and run oldest first: a file at version 2 runs all three, while one at
			// version 4 or 5 runs only the last. Each step reads its keys from the raw json,
			// because the class has no members for them.
			if (serializationVersion < 3)
				ConvertToVersion3(json);

			if (serializationVersion < 4)
				ConvertToVersion4(json);

			if (serializationVersion < 6)
				ConvertToVersion6(json);
		}

		private void ConvertToVersion3(string json)
		{
			// A plain password under the old key is encrypted into EncryptedProxyPassword; an
			// empty or missing one leaves the current value in place.
			var password = GetStringValueFromJson("ProxyPassword", json);
			if (!string.IsNullOrEmpty(password))
				EncryptedProxyPassword = dataProtector.Encrypt(password);
		}

		private void ConvertToVersion4(string json)
		{
			// A non-empty value under the old MxIDUserName key marks the user as not first-time.
			if (!string.IsNullOrEmpty(GetStringValueFromJson("MxIDUserName", json)))
				IsFirstTimeUser = false;
		}

		private void ConvertToVersion6(string json)
		{
			// Starts from freshly detected JDK defaults, then replaces one entry with the old
			// single JdkLocation if its major version can be read and is supported; otherwise the
			// old path is dropped.
			JdkLocations = jdkLocationService.FindDefaultJdkLocations();
			var oldJdkLocation = GetStringValueFromJson("JdkLocation", json);
			if (!string.IsNullOrEmpty(oldJdkLocation))
			{
				var jdkMajorVersionNumber = jdkLocationService.GetJdkMajorVersionNumber(oldJdkLocation);
				if (jdkMajorVersionNumber.Successful && jdkMajorVersionNumber.Value.IsSupported())
					JdkLocations[jdkMajorVersionNumber.Value.VersionWithMajor()] = oldJdkLocation;
			}

			// On Windows the base directory is the parent of the install directory, elsewhere a
			// fixed path. Only a Gradle location equal to one of the two old folders under it is
			// reset to the detected default; any other value stays.
			var applicationDataDirectory = RuntimeInformation.IsOSPlatform(OSPlatform.Windows)
				? Path.GetFullPath(Path.Combine(Locations.ZenranixInstallDir, ".."))
				: "/opt/gradle/";
			var oldGradleBundledLocation = Path.Combine(applicationDataDirectory, "gradle-7.6");
			var oldGradleLocation = Path.Combine(applicationDataDirectory, "gradle-7.6.3");
			if (GradleLocation == oldGradleBundledLocation || GradleLocation == oldGradleLocation)
				GradleLocation = gradleLocationService.FindDefaultGradleLocation();
		}

		private static string GetStringValueFromJson(string attributeName, string json)
		{
			// Parses the whole document on each call; a missing key or null value gives an empty
			// string, which the callers treat as absent.
			var jObject = JObject.Parse(json);
			var attributeValue = jObject[attributeName]?.Value<string>();
			return attributeValue ?? string.Empty;
		}

		public ReadOnlyList<string> GetRecentProjects()
		{
			// A read-only view, so changes must go through the add and remove methods, which raise
			// the change events.
			return recentProjects.ReadOnly();
		}

		public void AddRecentProject(string projectFilePath)
		{
			// Makes sure the path has a per-app entry, possibly seeded from an earlier version,
			// before it is listed.
			GetOrCreateProjectSettings(projectFilePath);
			// Removing the path before inserting it at index 0 moves an existing path to the front
			// instead of listing it twice. Example: with 20 paths, adding a new one gives 21, and
			// the loop removes index 20, the oldest.
			recentProjects.Remove(projectFilePath);
			recentProjects.Insert(0, projectFilePath);
			while (recentProjects.Count > MAX_RECENT_PROJECTS)
				recentProjects.RemoveAt(MAX_RECENT_PROJECTS);
			// RecentProjectsChanged is raised before the event for the single path.
			RecentProjectsChanged?.Invoke();
			RecentProjectAdded?.Invoke(projectFilePath);
		}

		public void RemoveRecentProject(string projectFilePath)
		{
			// Both events are raised whether or not the path was in the list.
			recentProjects.Remove(projectFilePath);
			RecentProjectsChanged?.Invoke();
			RecentProjectRemoved?.Invoke(projectFilePath);
		}

		public void SetDefaultsForNewUsers()
		{
			// Changes only EnableDataFiltersDefault, whose constructor default is false.
			EnableDataFiltersDefault = true;
		}

		internal void ClearRecentProjects()
		{
			// Per-app entries are kept; only the list is emptied.
			recentProjects.Clear();
			RecentProjectsChanged?.Invoke();
			RecentProjectsCleared?.Invoke();
		}

		private ModelerProjectSettings GetOrCreateProjectSettings(string projectFilePath)
		{
			// A null path gets a fresh object that is not stored, so changes made through it are
			// lost.
			if (projectFilePath == null)
				return new ModelerProjectSettings();

			// On first use of a path, the settings of the newest earlier installed version that
			// knew this app are carried over. One thread makes the entry: the breakpoints are read on
			// several at once (the bots' parallel detectors, the parallel postprocessing of changed
			// documents) while others read the app's other settings.
			lock (projectSpecificSettings)
				return projectSpecificSettings.GetOrCreate(projectFilePath, () => FindSettingsInEarlierVersions(projectFilePath));
		}

		private ModelerProjectSettings FindSettingsInEarlierVersions(string projectFilePath)
		{
			// Each stored item pairs a version string with its settings. Only versions strictly
			// older than the running one count, tried newest first, and the first that knows the
			// path wins; otherwise a new empty object is used. Example: with stored versions A < B
			// < C and C running, C is skipped, B is tried, then A.
			return modelerSettingsManager
					.RetrieveAllSettings()
					.Select(s => (VersionUtil.GetNumericVersion(s.Item1), s.Item2))
					.Where(s => s.Item1 < ModelerVersion.GetNumericVersion())
					.OrderByDescending(s => s.Item1) // Sort from new to old
					.Select(s => s.Item2.GetProjectSettings(projectFilePath))
					.FirstOrDefault(p => p != null)
				?? new ModelerProjectSettings();
		}

		/// <summary>
		/// The stored list, so changes made by the caller are saved with the settings.
		/// </summary>
		internal List<Microflows.Debugger.Breakpoint> GetBreakpoints(string projectFilePath)
		{
			return GetOrCreateProjectSettings(projectFilePath).Breakpoints;
		}

		private ModelerProjectSettings GetProjectSettings(string projectFilePath)
		{
			// A lookup only: it never creates an entry and returns null for a null or unknown
			// path.
			return projectFilePath == null ? null : projectSpecificSettings.GetOrDefault(projectFilePath);
		}

		/// <summary>
		/// Built anew on each read, with one item for every known app, keyed by path.
		/// </summary>
		public Dictionary<string, Dictionary<string, string>> GetSecretsByFilePath =>
			projectSpecificSettings.ToDictionary(s => s.Key, s => s.Value.Secrets);

		public ReadOnlyList<string> GetSession(string projectFilePath, out string activeDocumentID)
		{
			var sessionDocumentIDs = new List<string>();
			// Defaults for an app without an entry are no documents and an empty active ID; no
			// entry is created.
			activeDocumentID = "";

			var projectSettings = GetProjectSettings(projectFilePath);
			if (projectSettings != null)
			{
				sessionDocumentIDs = projectSettings.SessionDocumentIDs;
				activeDocumentID = projectSettings.SessionActiveDocumentID;
			}

			return sessionDocumentIDs.ReadOnly();
		}

		public void SetSession(string projectFilePath, IEnumerable<string> documentIDs, string activeDocumentID)
		{
			var projectSettings = GetOrCreateProjectSettings(projectFilePath);
			// ToList stores a separate list, so later changes to the caller's sequence do not
			// reach the settings.
			projectSettings.SessionDocumentIDs = documentIDs.ToList();
			projectSettings.SessionActiveDocumentID = activeDocumentID;
		}

		public string GetCurrentLanguageCode(IProject project)
		{
			ModelerProjectSettings settings = GetProjectSettings(project.FilePath);
			// The app's own code is used when it is non-empty; otherwise the project's default
			// language. project must not be null.
			return !string.IsNullOrEmpty(settings?.CurrentLanguageCode) ? settings.CurrentLanguageCode : project.Settings.LanguageSettings.DefaultLanguageCode;
		}

		public event Action RecentProjectsChanged;
		public event Action<string> CurrentLanguageCodeChanged;
		public event Action<string> RecentProjectAdded;
		public event Action<string> RecentProjectRemoved;
		public event Action RecentProjectsCleared;
		public event Action ErrorViewSettingsChanged;
		public event Action TabLimitSettingsChanged;

		public void SetCurrentLanguageCode(IProject project, string currentLanguageCode)
		{
			GetOrCreateProjectSettings(project.FilePath).CurrentLanguageCode = currentLanguageCode;
			CurrentLanguageCodeChanged?.Invoke(currentLanguageCode);
		}

		public void SelectNextLanguage(IProject project)
		{
			SelectNextOrPreviousLanguage(project, 1);
		}

		public void SelectPreviousLanguage(IProject project)
		{
			SelectNextOrPreviousLanguage(project, -1);
		}

		private void SelectNextOrPreviousLanguage(IProject project, int offset)
		{
			// A null project, or one without language settings, leaves the selection unchanged.
			ILanguageSettings languageSettings = project?.Settings.LanguageSettings;
			if (languageSettings == null)
				return;

			string currentCode = GetCurrentLanguageCode(project);
			// An offset of 1 or -1 from the current position, wrapping around. With three
			// languages, next from index 2 gives 3, which wraps to 0, and previous from index 0
			// gives -1, which wraps to 2.
			int selectedIndex = languageSettings.Languages.IndexOf(l => l.Code == currentCode) + offset;
			if (selectedIndex < 0)
				selectedIndex = languageSettings.Languages.Count - 1;

			if (selectedIndex > languageSettings.Languages.Count - 1)
				selectedIndex = 0;

			Language selectedLanguage = languageSettings.Languages[selectedIndex];
			// Goes through SetCurrentLanguageCode, so the entry is created and
			// CurrentLanguageCodeChanged is raised.
			SetCurrentLanguageCode(project, selectedLanguage.Code);
		}

		public string GetActiveConfigurationID(string projectFilePath)
		{
			ModelerProjectSettings projectSettings = GetProjectSettings(projectFilePath);
			// Returns an empty string for an unknown app without creating an entry.
			if (projectSettings != null)
				return projectSettings.ActiveConfigurationID;

			return "";
		}

		public void SetActiveConfigurationID(string projectFilePath, string activeConfigurationID)
		{
			GetOrCreateProjectSettings(projectFilePath).ActiveConfigurationID = activeConfigurationID;
		}

		public Dictionary<string, string> GetSecrets(string projectFilePath)
		{
			// Creates the app's entry when needed, unlike the session and configuration getters.
			return GetOrCreateProjectSettings(projectFilePath).Secrets;
		}

		public Dictionary<string, string> GetProjectSpecificPluginSettings(string projectFilePath)
		{
			return GetOrCreateProjectSettings(projectFilePath).PluginSettings;
		}

		public void RemoveProjectSpecificSettings(string projectFilePath)
		{
			// Afterwards, the next accessor that creates entries seeds this path again from
			// earlier installed versions. The recent projects list is not touched.
			projectSpecificSettings.Remove(projectFilePath);
		}

		public Dictionary<string, ExtensionStatus> GetExtensionsStatuses(string projectFilePath)
		{
			return GetOrCreateProjectSettings(projectFilePath).ExtensionStatusSettings.Extensions;
		}

		public void SetExtensionStatus(string projectFilePath, string extensionIdentifier,
			ExtensionStatus extensionStatus)
		{
			GetOrCreateProjectSettings(projectFilePath).ExtensionStatusSettings.Extensions[extensionIdentifier] = extensionStatus;
		}

		public bool IsAppTrusted(string projectFilePath)
		{
			// Even this query creates an entry for an unknown app, whose trust value then comes
			// from an earlier version or the default.
			return GetOrCreateProjectSettings(projectFilePath).AppTrustSettings.IsTrusted;
		}

		public void SetAppTrust(string projectFilePath, bool trusted)
		{
			GetOrCreateProjectSettings(projectFilePath).AppTrustSettings.IsTrusted = trusted;
		}

		public bool IsAppDirectoryExcludedFromAntiVirus(string projectFilePath)
		{
			return GetOrCreateProjectSettings(projectFilePath).AntiVirusSettings.IsAppDirectoryExcluded;
		}

		public void SetIsAppDirectoryExcludedFromAntiVirus(string projectFilePath, bool isExcluded)
		{
			GetOrCreateProjectSettings(projectFilePath).AntiVirusSettings.IsAppDirectoryExcluded = isExcluded;
		}

		/// <summary>
		/// A live view of the dictionary's keys, so it reflects later additions and removals.
		/// </summary>
		public IEnumerable<string> KnownProjectFilePaths => projectSpecificSettings.Keys;
		public bool EnableWarningBeforeUpdatingMarketPlaceModule { get; set; }
		public bool EnableAutoGitFetch { get; set; }
		public int AutoGitFetchInterval { get; set; }
		public bool EnableGitDefaultAuth { get; set; }
		public PullMode DefaultPullMode { get; set; }
		public bool NoWarningAboutGitVersion { get; set; }
		public string GitCommandLinePath { get; set; }
		public bool EnableAutoSave { get; set; }
		public bool EnablePartialClone { get; set; }
		public bool EnableHistoryNavigation { get; set; }
		public string WelcomePageReadInVersion { get; set; }
	}
}
