/*
 * Holds the user-level modeler settings, persisted as JSON, including a dictionary of
 * ModelerProjectSettings keyed by project file path. The constructor fills in the defaults.
 * LoadFromJson overlays the stored values with Json.NET and then runs a migration step for each
 * serialization version newer than the stored one. SaveToJson stamps the current version before
 * serializing. Changes are announced through events for the recent-projects list, the current
 * language, the auto-check delay and the error-view flags. The JDK check in DeployAndRunUtil
 * decides whether a stored JDK location survives migration.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Zenranix.Common;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.UserManagement;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.Logging;
using Zenranix.Modeler.Utility.Settings;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace Zenranix.Modeler.Main
{
    /// <summary>
    /// Modeler settings. Stored in the user profile.
    /// </summary>
    /// <remarks>
    /// Add new settings at the end of this file.
    /// </remarks>
    public class ModelerSettings
    {
        /// <summary>
        /// Written into serializationVersion on save. LoadFromJson runs each ConvertToVersionN
        /// whose N is above the stored version, so raising this value goes together with adding a
        /// matching step and check there.
        /// </summary>
        private const int CURRENT_SERIALIZATION_VERSION = 5;

        /// <summary>
        /// Defaults that the constructor uses for both MainWindowLayout and MainWindowGeometry.
        /// </summary>
        public const bool DEFAULT_MAIN_WINDOW_MAXIMIZED = true;
        public const int DEFAULT_MAIN_WINDOW_LEFT = 100;
        public const int DEFAULT_MAIN_WINDOW_TOP = 100;
        public const int DEFAULT_MAIN_WINDOW_WIDTH = 1280;
        public const int DEFAULT_MAIN_WINDOW_HEIGHT = 768;

        /// <summary>
        /// Used only by FindJdkLocation to look for JDK folders.
        /// </summary>
        private readonly IFileSystem fileSystem;

        /// <summary>
        /// Triggered when auto check delay is changed.
        /// </summary>
        public event Action? AutoCheckDelayChanged;

        /// <summary>
        /// Delay of auto check on source change.
        /// </summary>
        public int AutoCheckDelay
        {
            get => autoCheckDelay;
            // Unlike the error-view flags, this setter raises AutoCheckDelayChanged on every
            // assignment, even when the value does not change.
            set
            {
                autoCheckDelay = value;
                AutoCheckDelayChanged?.Invoke();
            }
        }
        private int autoCheckDelay;

        /// <summary>
        /// Private but serialized under this name. When the JSON lacks it, the field keeps its
        /// prior value, which is 0 on a newly constructed instance, so every conversion step runs.
        /// </summary>
        [JsonProperty("SerializationVersion")] private int serializationVersion;

        public WindowLayout MainWindowLayout { get; }
        public WindowGeometry MainWindowGeometry { get; }

        public string DockLayout { get; set; }
        public string DefaultProjectsDirectory { get; set; }
        public bool DefaultAutoFill { get; set; }
        public string JdkLocation { get; set; }
        public bool EnableRunOptimizations { get; set; }
        public bool KeepActiveDocumentSelected { get; set; }
        public bool LimitToCurrentTab { get; set; }
        public bool IsFirstTimeUser { get; set; }
        public bool InitiallyShowDataHubToolWindow { get; set; }

        /// <summary>
        /// The constructor creates this dictionary with a case-insensitive comparer, so paths that
        /// differ only in letter case share one entry.
        /// </summary>
        [JsonProperty("ProjectSpecificSettings")] private readonly Dictionary<string /* project file path */, ModelerProjectSettings> projectSpecificSettings;

        public string EncryptedRefreshToken { get; set; }

        public string ProxyUserName { get; set; }

        public string EncryptedProxyPassword { get; set; }
        /// <summary>
        /// Ordered newest first and capped at MAX_RECENT_PROJECTS by AddRecentProject.
        /// </summary>
        [JsonProperty("RecentProjects")] private readonly List<string> recentProjects;

        [JsonProperty("RecentCommitMessages")] public IList<string> RecentCommitMessages { get; private set; }

        public bool ShowErrors
        {
            get => showErrors;
            set
            {
                // All four error-view flags follow this pattern: ErrorViewSettingsChanged is
                // raised only when the value actually changes, so assigning the same value again
                // triggers no refresh.
                if (value != showErrors)
                {
                    showErrors = value;
                    ErrorViewSettingsChanged?.Invoke();
                }
            }
        }
        private bool showErrors;

        public bool ShowWarnings
        {
            get => showWarnings;
            set
            {
                if (value != showWarnings)
                {
                    showWarnings = value;
                    ErrorViewSettingsChanged?.Invoke();
                }
            }
        }
        private bool showWarnings;

        public bool ShowDeprecations
        {
            get => showDeprecations;
            set
            {
                if (value != showDeprecations)
                {
                    showDeprecations = value;
                    ErrorViewSettingsChanged?.Invoke();
                }
            }
        }
        private bool showDeprecations;

        public bool ShowProblemHighlightsInEditor
        {
            get => showProblemHighlightsInEditor;
            set
            {
                if (value != showProblemHighlightsInEditor)
                {
                    showProblemHighlightsInEditor = value;
                    ErrorViewSettingsChanged?.Invoke();
                }
            }
        }
        private bool showProblemHighlightsInEditor;

        public bool ShowCompletedStories { get; set; }
        public string FileComparisonExe { get; set; }


        /// <summary>
        /// {0} and {1} are format placeholders. The surrounding quotes keep each substituted path a
        /// single argument even when it contains spaces.
        /// </summary>
        private const string DEFAULT_FILE_COMPARISON_ARGS = "/base:\"{0}\" /mine:\"{1}\"";

        public string FileComparisonArgs { get; set; }
        public bool ShowProjectLoadLog { get; set; }

        public bool NewProjectsLocal { get; set; }

        public bool OverrideDtapEnvironment { get; set; }
        public DtapEnvironment DtapEnvironment { get; set; }
        
        public bool Impersonate { get; set; }
        public string ImpersonateVersion { get; set; }
        public bool StartInDevMode { get; set; }
        public bool EnablePrivateVersionControl { get; set; }

        public bool EnableGitPrivateVersionControl { get; set; }

        public bool ShowWebModelerSyncMessage { get; set; }

        public bool EnableZenranixAssist { get; set; }

        public bool ShowZenranixAssistPredefinedVariablesSuggestions { get; set; }
        public int ZenranixAssistSuggestionThreshold { get; set; }
        public bool ShowZenranixAssistPerformanceBotRecommendationsInEditor { get; set; }

        public bool ShowWorkflowGettingStarted { get; set; }
        public bool EnableNewProjectExplorer { get; set; }
        public bool EnableNewToolbox { get; set; }

        public bool EnableNewConnector { get; set; }

        public bool EnableFineGrainedConflictResolution { get; set; }
        public bool EnableNativePackager { get; set; }
        public bool EnableServiceWorker { get; set; }

        /// <summary>
        /// Includes every project that ever got an entry, for example through AddRecentProject,
        /// SetSession or any other method that creates entries.
        /// </summary>
        public IEnumerable<string> KnownProjectFilePaths => projectSpecificSettings.Keys;

        internal ModelerSettings([NotNull] IFileSystem fileSystem)
        {
            // The null check comes first because FindDefaultJdkLocation, called a few lines below,
            // already uses the file system.
            this.fileSystem = fileSystem ?? throw new ArgumentNullException(nameof(fileSystem));

            // Assigns the backing field, so AutoCheckDelayChanged is not raised during
            // construction.
            autoCheckDelay = 50;
            // The default projects folder sits under the user's Personal (Documents) folder.
            DefaultProjectsDirectory = System.IO.Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Personal), "Zenranix");

            DefaultAutoFill = true;

            // Searches the Program Files folder for a JDK 11 directory. The result is an empty
            // string when none is found or the search throws.
            JdkLocation = FindDefaultJdkLocation();

            EnableRunOptimizations = true;

            KeepActiveDocumentSelected = true;

            ShowProblemHighlightsInEditor = true;

            LimitToCurrentTab = false;

            MainWindowLayout = new WindowLayout(
              DEFAULT_MAIN_WINDOW_LEFT,
              DEFAULT_MAIN_WINDOW_TOP,
              DEFAULT_MAIN_WINDOW_WIDTH,
              DEFAULT_MAIN_WINDOW_HEIGHT,
              DEFAULT_MAIN_WINDOW_MAXIMIZED);

            MainWindowGeometry = new WindowGeometry(
              DEFAULT_MAIN_WINDOW_LEFT,
              DEFAULT_MAIN_WINDOW_TOP,
              DEFAULT_MAIN_WINDOW_WIDTH,
              DEFAULT_MAIN_WINDOW_HEIGHT, 
              DEFAULT_MAIN_WINDOW_MAXIMIZED);

            DockLayout = "";

            IsFirstTimeUser = true;

            // Case-insensitive keys, so "C:\P\a.mpr" and "c:\p\A.MPR" map to the same settings.
            projectSpecificSettings = new Dictionary<string, ModelerProjectSettings>(StringComparer.InvariantCultureIgnoreCase);

            ProxyUserName = "";

            EncryptedProxyPassword = "";

            recentProjects = new List<string>();

            // These go through the property setters, but nothing can have subscribed to
            // ErrorViewSettingsChanged while the constructor is still running.
            ShowErrors = true;
            ShowCompletedStories = false;
            ShowWarnings = true;
            ShowDeprecations = true;
            FileComparisonExe = @"C:\Program Files\TortoiseSVN\bin\TortoiseMerge.exe";
            FileComparisonArgs = DEFAULT_FILE_COMPARISON_ARGS;
            RecentCommitMessages = new List<string>();

            ShowProjectLoadLog = false;
            NewProjectsLocal = true;
            OverrideDtapEnvironment = false;
            DtapEnvironment = DtapEnvironment.Development;
            Impersonate = false;
            ImpersonateVersion = "";
            StartInDevMode = false;
            ShowWebModelerSyncMessage = true;
            EncryptedRefreshToken = "";
            EnableZenranixAssist = true;
            ShowZenranixAssistPredefinedVariablesSuggestions = false;
            ZenranixAssistSuggestionThreshold = 0;
            ShowZenranixAssistPerformanceBotRecommendationsInEditor = true;
            ShowWorkflowGettingStarted = true;
            EnableNewProjectExplorer = true;
            EnableNewToolbox = true;
            EnableNewConnector = true;
            EnableFineGrainedConflictResolution = true;
            InitiallyShowDataHubToolWindow = true;
            EnableNativePackager = true;
            EnableServiceWorker = false;
        }

        internal string SaveToJson()
        {
            // Stamping the current version means a later load of this JSON skips all migrations.
            serializationVersion = CURRENT_SERIALIZATION_VERSION;
            return JsonConvert.SerializeObject(this);
        }

        internal void LoadFromJson(string json)
        {
            // Overlays the stored values on the constructor defaults. Settings absent from the
            // JSON keep their defaults, and JSON keys with no matching member are ignored.
            JsonConvert.PopulateObject(json, this);

            // Upgrades the old unquoted argument template to the quoted default. Any other custom
            // value is kept.
            if (FileComparisonArgs == "/base:{0} /mine:{1}")
            {
                FileComparisonArgs = DEFAULT_FILE_COMPARISON_ARGS;
            }

            // Steps are cumulative and run in ascending order. A file stored at version 2 runs
            // steps 3, 4 and 5, and one without a version field runs all four.
            if (serializationVersion < 2)
                ConvertToVersion2();
            // Steps 3 and 4 take the raw JSON because the keys they read are not members of this
            // class, so PopulateObject did not load them.
            if (serializationVersion < 3)
                ConvertToVersion3(json);
            if (serializationVersion < 4)
                ConvertToVersion4(json);
            if (serializationVersion < 5)
                ConvertToVersion5();
        }

        /// <summary>
        /// Re-validates the loaded JdkLocation.
        /// </summary>
        private void ConvertToVersion2()
        {
            UpdateJdkLocation();
        }

        private void ConvertToVersion3(string json)
        {
            // Moves a plain-text ProxyPassword from the old JSON into EncryptedProxyPassword. An
            // empty or missing value leaves the loaded encrypted value untouched.
            var proxyPassword = GetStringValueFromJson("ProxyPassword", json);
            if (!string.IsNullOrEmpty(proxyPassword))
                EncryptedProxyPassword = CredentialProtection.Encrypt(proxyPassword);
        }

        private void ConvertToVersion4(string json)
        {
            // A non-empty stored MxIDUserName clears IsFirstTimeUser. Otherwise the flag keeps
            // whatever value loading produced.
            if (!string.IsNullOrEmpty(GetStringValueFromJson("MxIDUserName", json)))
                IsFirstTimeUser = false;
        }

        /// <summary>
        /// Repeats the JDK validation for files stored before version 5, even when step 2 already
        /// ran in the same load.
        /// </summary>
        private void ConvertToVersion5()
        {
            UpdateJdkLocation();
        }

        /// <summary>
        /// Keeps the stored location when it passes the JDK 11 check in DeployAndRunUtil. Otherwise
        /// it is replaced with the search result, which may be an empty string.
        /// </summary>
        private void UpdateJdkLocation()
        {
            if (!DeployAndRunUtil.DoesDirectoryContainSupportedJdk(JdkLocation).Successful)
                JdkLocation = FindDefaultJdkLocation();
        }

        private static string GetStringValueFromJson(string attributeName, string json)
        {
            // Parses the whole JSON again on each call. A missing attribute or a null value gives
            // an empty string.
            return JObject.Parse(json)[attributeName]?.Value<string>() ?? string.Empty;
        }

        private string FindDefaultJdkLocation()
        {
            // Any exception while reading the environment or searching the disk falls back to an
            // empty location.
            try
            {
                var programFiles = Environment.GetEnvironmentVariable("ProgramFiles");
                return FindDefaultJdkLocation(programFiles);
            }
            catch
            {
                return "";
            }
        }

        /// <summary>
        /// Takes the Program Files path explicitly. A null or empty path, or no matching folder,
        /// yields an empty string rather than null.
        /// </summary>
        internal string FindDefaultJdkLocation(string? programFiles)
        {
            return FindJdkLocation(programFiles, "AdoptOpenJDK", "jdk-11*") ?? string.Empty;
        }
        
        /// <summary>
        /// Looks under programFilesDir combined with javaFolder for subfolders matching jdkPattern.
        /// It returns null when programFilesDir is empty, when that folder is missing or when
        /// nothing matches.
        /// </summary>
        private string? FindJdkLocation(string? programFilesDir, string javaFolder, string jdkPattern)
        {
            if (string.IsNullOrEmpty(programFilesDir))
                return null;

            var baseDir = System.IO.Path.Combine(programFilesDir, javaFolder);
            if (!fileSystem.DirectoryExists(baseDir))
                return null;

            // Takes the first entry after OrderByDescendingAlphaNumeric, so the folder that sorts
            // highest by that ordering wins.
            return fileSystem
                .GetDirectories(baseDir, jdkPattern)
                .OrderByDescendingAlphaNumeric(f => f)
                .FirstOrDefault();
        }

        /// <summary>
        /// Triggered when most recent projects list changes.
        /// </summary>
        public event Action? RecentProjectsChanged;

        /// <summary>
        /// List of recently opened project's file paths. Newer projects come first, so the head
        /// of the list is the most recent one.
        /// </summary>
        public ReadOnlyList<string> GetRecentProjects()
        {
            // Callers get the list only through ReadOnly(). Changes go through AddRecentProject,
            // RemoveRecentProject and ClearRecentProjects, which raise the matching events.
            return recentProjects.ReadOnly();
        }

        /// <summary>
        /// Triggered when current language changes.
        /// </summary>
        public event Action<string>? CurrentLanguageCodeChanged;

        /// <summary>
        /// Triggered when current recent project is added.
        /// </summary>
        public event Action<string>? RecentProjectAdded;

        /// <summary>
        /// Add specified project path project definition to list of recently opened projects.
        /// Newer projects come first, so the head of the list is the most recent one.
        /// </summary>
        internal void AddRecentProject(string projectFilePath)
        {
            // Also makes sure a project-specific entry exists, so the path appears in
            // KnownProjectFilePaths.
            GetOrCreateProjectSettings(projectFilePath);
            // Removing and then inserting at 0 moves an existing path to the front instead of
            // duplicating it: [A, B, C] plus B gives [B, A, C]. This removal uses case-sensitive
            // string equality, unlike the dictionary keys.
            recentProjects.Remove(projectFilePath);
            recentProjects.Insert(0, projectFilePath);

            // Trims from the tail. With 20 entries, adding a new path makes 21, and the oldest
            // entry, now at index 20, is dropped.
            while (recentProjects.Count > MAX_RECENT_PROJECTS)
                recentProjects.RemoveAt(MAX_RECENT_PROJECTS);

            RecentProjectsChanged?.Invoke();
            RecentProjectAdded?.Invoke(projectFilePath);
        }

        /// <summary>
        /// Triggered when current recent project is removed.
        /// </summary>
        public event Action<string>? RecentProjectRemoved;

        private const int MAX_RECENT_PROJECTS = 20;

        /// <summary>
        /// Remove project definition for specified project file path from list of recently opened projects.
        /// </summary>
        internal void RemoveRecentProject(string projectFilePath)
        {
            // Only the recent list changes, and the project's settings entry stays. Both events
            // fire even when the path was not in the list.
            recentProjects.Remove(projectFilePath);
            RecentProjectsChanged?.Invoke();
            RecentProjectRemoved?.Invoke(projectFilePath);
        }

        /// <summary>
        /// Triggered when recent projects are cleared.
        /// </summary>
        public event Action? RecentProjectsCleared;

        /// <summary>
        /// Clear list of recently opened projects.
        /// </summary>
        internal void ClearRecentProjects()
        {
            // Project-specific settings are kept; only the recent list is emptied.
            recentProjects.Clear();
            RecentProjectsChanged?.Invoke();
            RecentProjectsCleared?.Invoke();
        }

        /// <summary>
        /// For a null path, returns a new settings object that is not stored, so writes to it are
        /// lost. Otherwise the entry is created on first use and kept.
        /// </summary>
        private ModelerProjectSettings GetOrCreateProjectSettings(string projectFilePath)
        {
            if (projectFilePath != null)
                return projectSpecificSettings.GetOrCreate(projectFilePath, () => new ModelerProjectSettings());
            else
                return new ModelerProjectSettings();
        }

        /// <summary>
        /// Lookup only: never adds an entry, and returns null for a null or unknown path.
        /// </summary>
        private ModelerProjectSettings? GetProjectSettings(string projectFilePath)
        {
            if (projectFilePath != null)
                return projectSpecificSettings.GetOrDefault(projectFilePath);
            else
                return null;
        }

        /// <summary>
        /// An unknown project yields an empty list and an empty active document ID.
        /// </summary>
        public ReadOnlyList<string> GetSession(string projectFilePath, out string activeDocumentID)
        {
            var documentIDs = new List<string>();
            activeDocumentID = "";

            var settings = GetProjectSettings(projectFilePath);
            if (settings != null)
            {
                documentIDs = settings.SessionDocumentIDs;
                activeDocumentID = settings.SessionActiveDocumentID;
            }

            return documentIDs.ReadOnly();
        }

        public void SetSession(string projectFilePath, IEnumerable<string> documentIDs, string activeDocumentID)
        {
            var settings = GetOrCreateProjectSettings(projectFilePath);
            // ToList copies the IDs, so later changes to the caller's sequence do not alter the
            // stored session.
            settings.SessionDocumentIDs = documentIDs.ToList();
            settings.SessionActiveDocumentID = activeDocumentID;
        }

        public string GetCurrentLanguageCode(IProject project)
        {
            var settings = GetProjectSettings(project.FilePath);

            // A non-empty stored code takes precedence. Otherwise the project's default language
            // applies.
            if (!string.IsNullOrEmpty(settings?.CurrentLanguageCode))
                return settings.CurrentLanguageCode;

            return project.Settings.LanguageSettings.DefaultLanguageCode;
        }

        public void SetCurrentLanguageCode(IProject project, string currentLanguageCode)
        {
            var settings = GetOrCreateProjectSettings(project.FilePath);
            settings.CurrentLanguageCode = currentLanguageCode;

            // Raised on every call, even when the code is unchanged.
            CurrentLanguageCodeChanged?.Invoke(currentLanguageCode);
        }

        public void SelectNextLanguage(IProject project)
        {
            SelectNextOrPreviousLanguage(project, +1);
        }

        public void SelectPreviousLanguage(IProject project)
        {
            SelectNextOrPreviousLanguage(project, -1);
        }

        /// <summary>
        /// Adds offset to the current language's index and wraps around. With three languages, +1
        /// from index 2 goes to 0, and -1 from index 0 goes to 2.
        /// </summary>
        private void SelectNextOrPreviousLanguage(IProject project, int offset)
        {
            var languageSettings = project?.Settings.LanguageSettings;

            // A null project ends here, which is what the ! operators further down rely on.
            if (languageSettings == null)
                return;

            var currentCode = GetCurrentLanguageCode(project!);
            var indexOfCurrentLanguage = languageSettings.Languages.IndexOf(l => l.Code == currentCode) + offset;

            if (indexOfCurrentLanguage < 0)
                indexOfCurrentLanguage = languageSettings.Languages.Count - 1;

            if (indexOfCurrentLanguage > languageSettings.Languages.Count - 1)
                indexOfCurrentLanguage = 0;

            var nextLanguage = languageSettings.Languages[indexOfCurrentLanguage];
            SetCurrentLanguageCode(project!, nextLanguage.Code);
        }

        /// <summary>
        /// Returns the stored list itself, so callers add and remove breakpoints in place and the
        /// changes are saved with these settings.
        /// </summary>
        internal List<Microflows.Debugger.Breakpoint> GetBreakpoints(string projectFilePath)
        {
            var settings = GetOrCreateProjectSettings(projectFilePath);
            return settings.Breakpoints;
        }

        public string GetActiveConfigurationID(string projectFilePath)
        {
            var settings = GetProjectSettings(projectFilePath);
            // With no stored entry, the active configuration ID is an empty string.
            return settings != null ? settings.ActiveConfigurationID : "";
        }

        public void SetActiveConfigurationID(string projectFilePath, string activeConfigurationID)
        {
            var settings = GetOrCreateProjectSettings(projectFilePath);
            settings.ActiveConfigurationID = activeConfigurationID;
        }

        public Dictionary<string, string> GetProjectSpecificPluginSettings(string projectFilePath)
        {
            // Returns the live dictionary, creating the entry if needed, so plugin writes are
            // persisted with the modeler settings.
            return GetOrCreateProjectSettings(projectFilePath).PluginSettings;
        }

        public void RemoveProjectSpecificSettings(string projectFilePath)
        {
            // Deletes only the settings entry; the path stays in the recent projects list if it is
            // there.
            projectSpecificSettings.Remove(projectFilePath);
        }

        /// <summary>
        /// Triggered if error view settings is changed.
        /// </summary>
        public event Action? ErrorViewSettingsChanged;
    }
}
