/*
 * Loads a project's Atlas theme settings and design property definitions, records problems and
 * warnings about its Atlas setup, and writes CSS file lists back to the settings file. Reload
 * drives everything: it clears Problems and Warnings, checks Atlas version markers, and builds
 * lazy flex-layout flags. It reads the legacy per-platform settings only when the global web
 * settings file is missing, then loads each module's design property files, validates them and
 * replaces the cache. GetApplicableDesignProperties, GetAllDesignProperties, HasFlexLayout,
 * ThemeCssFiles and ShouldGenerateTheme read only state replaced by the last Reload, or the
 * constructor's empty defaults. ThemeChanged fires only through RaiseThemeChanged, never from
 * Reload.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Zenranix.Common.Util;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Constants;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Internationalization;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.Logging;
using Zenranix.Modeler.WebUI.Atlas.Bundling;
using Zenranix.Modeler.WebUI.Forms.PageTemplates;
using Zenranix.Modeler.WebUI.Theme;
using static MoreLinq.Extensions.PartitionExtension;
using Zenranix.ModelSDK.Client;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using static Zenranix.Modeler.Utility.Result;

namespace Zenranix.Modeler.WebUI.Atlas.DesignProperties
{
    [Service]
    class ThemeSettingsManager : IThemeSettingsManagerInternal
    {
        /// <summary>
        /// Shared by every deserialization here, so JSON properties with no matching member are
        /// skipped instead of failing the load.
        /// </summary>
        static readonly JsonSerializerSettings jsonSerializerSettings = new JsonSerializerSettings() { MissingMemberHandling = MissingMemberHandling.Ignore };
        /// <summary>
        /// A version-document value at or above this means the project expects the new settings
        /// layout.
        /// </summary>
        static readonly Version NEW_ATLAS_STRUCTURE_VERSION = new(3, 0, 0);
        /// <summary>
        /// An Atlas_Core version file below this adds warning CW9508.
        /// </summary>
        static readonly Version ATLAS_CORE_MIN_VERSION_FOR_MX10 = new(3, 11, 0);
        const string ATLAS_VERSION_DOCUMENT_NAME = "Atlas_UI_Resources_Version";
        const string ATLAS_CORE_MODULE_NAME = "Atlas_Core";
        readonly IFileSystem fileSystem;
        readonly ILogger logger;
        readonly IModuleThemeSettingsManager moduleThemeSettingsManager;
        readonly IDatabaseManager databaseManager;
        /// <summary>
        /// Starts with an empty handler, so RaiseThemeChanged can invoke the event even with no
        /// subscribers.
        /// </summary>
        public event Action ThemeChanged = () => { };

        /// <summary>
        /// These list instances live as long as the manager; Reload clears and refills them rather
        /// than replacing them.
        /// </summary>
        public IList<ProblemDescription> Problems { get; } = new List<ProblemDescription>();
        public IList<ProblemDescription> Warnings { get; } = new List<ProblemDescription>();

        public ThemeSettingsManager(IFileSystem fileSystem, ILogManager logManager, IModuleThemeSettingsManager moduleThemeSettingsManager, IDatabaseManager databaseManager)
        {
            this.fileSystem = fileSystem;
            this.moduleThemeSettingsManager = moduleThemeSettingsManager;
            this.databaseManager = databaseManager;
            logger = logManager.GetCurrentClassLogger();
            // Both flags share one Lazy that yields false until a project is loaded.
            hasNativeFlexLazy = hasWebFlexLazy = new Lazy<bool>(() => false);
            ThemeCssFiles = Array.Empty<string>();
            designPropertiesCache = new DesignPropertiesCache(Array.Empty<DesignPropertyDefinition>(), databaseManager.TypeCache);
        }

        public IEnumerable<string> ThemeCssFiles { get; private set; }
        public IEnumerable<DesignPropertyDefinition> GetAllDesignProperties() => designPropertiesCache.AllProperties;
        public bool HasAtlasUpgradeConflicts => Problems.Contains(ProblemDescriptions.CE6092__ATLAS_UPGRADE_CONFLICTS);
        /// <summary>
        /// Matched by error code because the CE6094 entry carries a message and cannot be compared
        /// to a fixed instance.
        /// </summary>
        public bool HasInvalidThemeSettings => Problems.Any(problem => problem.ErrorCode == "CE6094");
        public bool ShouldGenerateTheme { get; private set; }

        public IEnumerable<DesignPropertyDefinition> GetApplicableDesignProperties(IDocumentObject element) =>
                element is not null
                    ? designPropertiesCache.GetApplicableProperties(element)
                    : Array.Empty<DesignPropertyDefinition>();

        /// <summary>
        /// Every platform other than Web reads the native flag.
        /// </summary>
        public bool HasFlexLayout(SupportedPlatform platform) =>
            platform == SupportedPlatform.Web
                ? hasWebFlexLazy.Value
                : hasNativeFlexLazy.Value;

        public Result Reload(IProject project)
        {
            Problems.Clear();
            Warnings.Clear();

            // With no project, Reload restores the constructor's empty state and reports success.
            if (project is null)
            {
                hasNativeFlexLazy = hasWebFlexLazy = new Lazy<bool>(() => false);
                ThemeCssFiles = Array.Empty<string>();
                designPropertiesCache = new DesignPropertiesCache(Array.Empty<DesignPropertyDefinition>(), databaseManager.TypeCache);

                return Result.Success();
            }

            // The presence of the global web settings file decides between the new layout and the
            // legacy per-platform files for the rest of Reload.
            bool hasNewSettings = fileSystem.FileExists(AtlasLocations.GetGlobalWebSettingsFile(project));

            // Check for settings written with (a version of) Atlas_UI_Resources prior to 3.0.0
            if (!hasNewSettings)
            {
                // The legacy files are in use, yet the version constant says 3.0.0 or later, so
                // CE6092 is recorded. For example, "3.2.1" parses to 3.2.1, which is at least
                // 3.0.0. An empty value skips the check.
                var atlasVersionDocument = project.GetDocuments<Constant>(ModuleTypeFilter.All, AppStoreModuleFilter.All)
                    .SingleOrDefaultSafe(doc => doc.Name == ATLAS_VERSION_DOCUMENT_NAME);

                if (atlasVersionDocument?.DefaultValue is { } atlasVersion and not "" && new Version(atlasVersion) >= NEW_ATLAS_STRUCTURE_VERSION)
                {
                    Problems.Add(ProblemDescriptions.CE6092__ATLAS_UPGRADE_CONFLICTS);
                }
            }

            // Check if the project depends on an old versions of Atlas_Core, if so warn the user
            if (project.GetModules(ModuleTypeFilter.All, AppStoreModuleFilter.All).SingleOrDefaultSafe(mod => StringUtil.EqualsIgnoreCase(mod.Name, ATLAS_CORE_MODULE_NAME)) is null)
            {
                // With no Atlas_Core module, the warning appears only when the version document
                // holds a non-empty value, meaning Atlas resources are present without the core
                // module.
                var atlasVersionDocument = project.GetDocuments<Constant>(ModuleTypeFilter.All, AppStoreModuleFilter.All)
                    .SingleOrDefaultSafe(doc => doc.Name == ATLAS_VERSION_DOCUMENT_NAME);

                if (!string.IsNullOrEmpty(atlasVersionDocument?.DefaultValue))
                {
                    Warnings.Add(ProblemDescriptions.CW9508__MIN_ATLAS_CORE_VERSION_REQUIRED(ATLAS_CORE_MIN_VERSION_FOR_MX10.ToString()));
                }
            }
            else
            {
                // Any failure while reading or parsing the version file is swallowed, so no
                // warning is added.
                try
                {
                    var atlasCoreVersionFile = AtlasLocations.GetVersionFile(project.ProjectDir, ATLAS_CORE_MODULE_NAME);
                    var atlasCoreVersion = fileSystem.FileExists(atlasCoreVersionFile) ? fileSystem.ReadAllText(atlasCoreVersionFile) : null;

                    // For example, "3.10.2" is below 3.11.0 and warns, while "3.11.0" does not.
                    if (atlasCoreVersion is not null && new Version(atlasCoreVersion) < ATLAS_CORE_MIN_VERSION_FOR_MX10)
                    {
                        Warnings.Add(ProblemDescriptions.CW9508__MIN_ATLAS_CORE_VERSION_REQUIRED(ATLAS_CORE_MIN_VERSION_FOR_MX10.ToString()));
                    }
                }
                catch
                {
                    // Do nothing!
                }
            }

            // The flags capture the project and read manifests only on their first HasFlexLayout
            // call. With the new settings they are true and no manifest is read.
            hasNativeFlexLazy = new Lazy<bool>(() => hasNewSettings || ComputeHasFlex(project, SupportedPlatform.Native));
            hasWebFlexLazy = new Lazy<bool>(() => hasNewSettings || ComputeHasFlex(project, SupportedPlatform.Web));

            // The Where clause empties this array when the new settings exist. Otherwise it holds
            // one Web and one Native entry, with a project-relative path and no module (Item4 is
            // null).
            var themeSettings = new[] { SupportedPlatform.Web, SupportedPlatform.Native }.Where(platform => !hasNewSettings)
                .Select(platform => (platform, filePath: AtlasLocations.GetOldThemeSettingsFile(project, platform)))
                .Select(c => (c, result: LoadThemeSettings(c.filePath)))
                .Select(c => (filePath: c.c.filePath.ToRelativePath(project.ProjectDir), c.c.platform, c.result, null as IModule))
                .ToArray();

            // Sort design properties on module dependency order. Higher modules in the dependency hierarchy override lower modules.
            var excludedUiContents = moduleThemeSettingsManager.GetExcludedUIContents();
            // Names of modules whose design properties other modules have excluded.
            var excludedModules = excludedUiContents.GetExcludedModuleNamesFrom(c => c.DesignProperties).ToSet();
            // Materialized so the lazy iterator reads each file once, because the results are used
            // again when collecting errors.
            var designPropertiesResult = LoadDesignProperties(project).ToList();
            // Failed loads are dropped here and reported through their error messages below. The
            // rest split on a case-insensitive module-name match.
            var (designProperties, excludedDesignProperties) = designPropertiesResult
                .Where(r => r.Successful)
                .Select(r => r.Value)
                .Partition(d => !excludedModules.ContainsIgnoreCase(d.Module.Name));

            // Load atlas.json
            var atlasJsonSettings = hasNewSettings ? LoadThemeSettings(AtlasLocations.GetGlobalWebSettingsFile(project)) : (ThemeSettingsJson)null;

            // If we're reading a project that hasn't been converted to the new system yet, use the native CSS files configured in the Theme Settings, otherwise use the CSS files for the web platform specified in atlas.json.
            string[] cssFiles = (
                hasNewSettings
                    ? atlasJsonSettings.Value?.CssFiles
                    : themeSettings.SingleOrDefault(x => x.platform == SupportedPlatform.Web).result.Value?.CssFiles
            );

            // A failed or absent settings read leaves no CSS files rather than null.
            ThemeCssFiles = cssFiles ?? Array.Empty<string>();

            // Excluded properties are still validated, tagged with the module that excluded them.
            // Legacy entries with null DesignProperties are dropped. The order passed is excluded,
            // then legacy, then module files.
            var designPropertiesValidationResult = ThemeSettingsValidator.ValidateDesignProperties(
                excludedDesignProperties.Select(excluded => excluded with { ExcludedBy = excludedUiContents.GetModuleExcludingDesignProperties(excluded.Module).Value })
                .Concat(themeSettings.Select(x => new LoadedDesignProperty(x.filePath, x.platform, x.result.Value?.DesignProperties, x.Item4, null))
                    .Where(x => x.DesignProperties is not null))
                .Concat(designProperties)
            );

            // A failed validation with no value leaves an empty cache.
            designPropertiesCache = new DesignPropertiesCache(designPropertiesValidationResult.Value ?? Array.Empty<DesignPropertyDefinition>(), databaseManager.TypeCache);
            // Needs an exact, case-sensitive entry "theme.compiled.css".
            ShouldGenerateTheme = ThemeCssFiles.Contains("theme.compiled.css");

            // Error order is atlas.json, legacy files, module files, then validation. Empty
            // messages are filtered out, and the rest are joined with newlines.
            var allErrors = themeSettings.Select(s => s.result.ErrorMessage)
                .Prepend(atlasJsonSettings.ErrorMessage)
                .Concat(designPropertiesResult.Select(d => d.ErrorMessage))
                .Append(designPropertiesValidationResult.ErrorMessage)
                .Where(s => !s.IsEmpty)
                .Separated(Environment.NewLine);

            if (allErrors.IsEmpty)
            {
                // Reserved-category warnings are reported only when there are no errors, one per
                // offending property.
                foreach (var x in designPropertiesValidationResult.Value?.Where(v => DesignPropertyDefaults.UsesCommonGroupName(v.Category)) ?? Array.Empty<DesignPropertyDefinition>())
                {
                    Warnings.Add(ProblemDescriptions.CW7446___DESIGN_PROPERTY_USE_OF_RESERVED_CATEGORY(x.Name));
                }

                return Result.Success();
            }
            else
            {
                // CE6094 is suppressed while CE6092 is present, but the failure result is still
                // returned.
                if (!HasAtlasUpgradeConflicts)
                {
                    Problems.Add(ProblemDescriptions.CE6094__THEME_SETTINGS_INVALID(allErrors.ToString()));
                }

                return Result.Failure(allErrors);
            }
        }

        /// <summary>
        /// Returns true when the first manifest with a parseable version is at 2.4.0 or later. For
        /// example, "2.3.9" gives false and "2.4.0" gives true. Unreadable manifests are caught and
        /// skipped, and no parseable version gives false.
        /// </summary>
        bool ComputeHasFlex(IProject project, SupportedPlatform platform)
        {
            return AtlasLocations.GetOldThemeManifestFile(project, platform)
                    .Select(manifestPath => (
                        path: manifestPath,
                        manifestResult: Result.CatchExceptions(() => JsonConvert.DeserializeObject<ManifestJson>(fileSystem.ReadAllText(manifestPath), jsonSerializerSettings)))
                    )
                    .Select((c) => (c.path, version: Version.TryParse(c.manifestResult.Value?.Version ?? "", out var version) ? version : null))
                    .Where(c => c.version is not null)
                    .Select(c => c.version)
                    .FirstOrDefault() is { } atlasVersion
                && atlasVersion >= new Version(2, 4, 0);
        }

        /// <summary>
        /// A missing file gives a successful null result, so an absent legacy file is not an error.
        /// Other exceptions become a failure message of the form "- message (in file name)".
        /// </summary>
        Result<ThemeSettingsJson> LoadThemeSettings(string filePath)
        {
            LoggerUtil.Debug(logger, "Load theme settings");

            try
            {
                return JsonConvert.DeserializeObject<ThemeSettingsJson>(fileSystem.ReadAllText(filePath), jsonSerializerSettings);
            }
            catch (FileNotFoundException)
            {
                return (ThemeSettingsJson)null;
            }
            catch (Exception e)
            {
                return Failure<ThemeSettingsJson>(Localizations.NotI18n($"- {e.Message} (in {Path.GetFileName(filePath)})"));
            }
        }

        /// <summary>
        /// A lazy iterator that yields one result per existing file, in the order
        /// GetOrderedModulesForExport gives, with Web before Native within each module.
        /// </summary>
        IEnumerable<Result<LoadedDesignProperty>> LoadDesignProperties(IProject project)
        {
            LoggerUtil.Debug(logger, "Load design properties");

            foreach (var module in AtlasDeploymentUtils.GetOrderedModulesForExport(project))
            {
                foreach (var platform in new[] { SupportedPlatform.Web, SupportedPlatform.Native })
                {
                    var filePath = AtlasLocations.GetDesignPropertiesFile(module, platform);

                    if (fileSystem.FileExists(filePath))
                    {
                        var result = Result.CatchExceptions(() => JsonConvert.DeserializeObject<Dictionary<string, DesignPropertyJson[]>>(fileSystem.ReadAllText(filePath), jsonSerializerSettings));
                        var relativePath = filePath.ToRelativePath(project.ProjectDir);

                        // Failure messages carry the project-relative path. A file that
                        // deserializes to null gives an empty dictionary instead.
                        yield return Conditional(result.Successful, result.Value, (LocalizableString)$"- {result.ErrorMessage} (in {relativePath})").Then(
                            json => new LoadedDesignProperty(relativePath, platform, json ?? new Dictionary<string, DesignPropertyJson[]>(), module, null)
                        );
                    }
                }
            }
        }

        public void RaiseThemeChanged() => ThemeChanged();

        /// <summary>
        /// Targets the global settings file when it exists, otherwise the legacy web settings file.
        /// </summary>
        public void ApplyCssFilesConversion(IProject project, string[] cssFiles)
        {
            string filePath = fileSystem.FileExists(AtlasLocations.GetGlobalWebSettingsFile(project))
                ? AtlasLocations.GetGlobalWebSettingsFile(project)
                : AtlasLocations.GetOldThemeSettingsFile(project, SupportedPlatform.Web);

            JObject json;

            try
            {
                // Any read or parse error, including a missing file, falls through to an empty
                // object.
                json = JObject.Parse(fileSystem.ReadAllText(filePath));
            }
            catch
            {
                // If the configuration file is in an invalid state we will just replace it
                json = new JObject();
            }

            // Other keys already in the file are kept, and only cssFiles is replaced.
            json["cssFiles"] = JArray.FromObject(cssFiles);

            // Overwrites the target with indented JSON, using four spaces per level.
            using (var stream = fileSystem.OpenNewTextFileForWriting(filePath))
            using (var jsonWriter = new JsonTextWriter(stream) { Formatting = Formatting.Indented, Indentation = 4 })
            {
                json.WriteTo(jsonWriter);
            }
        }

        /// <summary>
        /// Both fields are replaced on every Reload and are never mutated in place.
        /// </summary>
        private Lazy<bool> hasNativeFlexLazy, hasWebFlexLazy;
        private DesignPropertiesCache designPropertiesCache;
    }
}
