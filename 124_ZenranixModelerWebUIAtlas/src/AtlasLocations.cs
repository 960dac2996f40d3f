using System.Collections.Generic;
using System.IO;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Projects;
using Zenranix.ModelSDK.Client;

namespace Zenranix.Modeler.WebUI.Atlas
{
    /// <summary>
    /// Builds the paths of the theme: the project's own theme ("theme"), the theme sources of the
    /// modules ("themesource\&lt;module&gt;"), and the files the styles generator writes into the theme
    /// cache. Generated .scss files sit two levels below the project directory, as the generator's
    /// "../../" import paths expect. Every result comes from Path.Combine; no directory is created
    /// here.
    /// </summary>
    public static class AtlasLocations
    {
        public const string THEME_DIRECTORY = "theme";
        public const string THEME_SOURCE_DIRECTORY = "themesource";
        public const string WEB_DIRECTORY = "web";
        public const string NATIVE_DIRECTORY = "native";
        public const string MAIN_SCSS_FILE = "main.scss";
        public const string EXCLUSION_VARIABLES_SCSS_FILE = "exclusion-variables.scss";
        public const string CUSTOM_ICONS_SCSS_FILE = "custom-icons.scss";
        public const string SETTINGS_FILE = "settings.json";
        public const string OLD_NATIVE_SETTINGS_FILE = "settings-native.json";
        public const string DESIGN_PROPERTIES_FILE = "design-properties.json";
        public const string MANIFEST_FILE = "manifest.json";
        public const string VERSION_FILE = ".version";

        public static string GetThemeDirectory(IProject project)
        {
            return Path.Combine(project.ProjectDir, THEME_DIRECTORY);
        }

        public static string GetThemeSourceDirectory(IProject project)
        {
            return Path.Combine(project.ProjectDir, THEME_SOURCE_DIRECTORY);
        }

        /// <summary>
        /// The theme source of one module; module directories are lowercased invariantly.
        /// </summary>
        public static string GetModuleThemeSourceDirectory(string projectDir, string moduleName)
        {
            return Path.Combine(projectDir, THEME_SOURCE_DIRECTORY, moduleName.ToLowerInvariant());
        }

        /// <summary>
        /// The styles of web and native alike are compiled by Sass for the web client; All reads
        /// the web directory.
        /// </summary>
        private static string GetPlatformDirectory(SupportedPlatform platform)
        {
            return platform == SupportedPlatform.Native ? NATIVE_DIRECTORY : WEB_DIRECTORY;
        }

        /// <summary>
        /// The generated main file that imports the modules' styles and the global styles.
        /// </summary>
        public static string GetMainScss(IProject project)
        {
            return Path.Combine(Locations.GetThemeCacheDirectory(project), WEB_DIRECTORY, MAIN_SCSS_FILE);
        }

        public static string GetExclusionVariablesScss(IProject project)
        {
            return Path.Combine(Locations.GetThemeCacheDirectory(project), WEB_DIRECTORY, EXCLUSION_VARIABLES_SCSS_FILE);
        }

        public static string GetCustomIconScss(IProject project)
        {
            return Path.Combine(Locations.GetThemeCacheDirectory(project), WEB_DIRECTORY, CUSTOM_ICONS_SCSS_FILE);
        }

        /// <summary>
        /// The project's own styles, loaded after every module's.
        /// </summary>
        public static string GetGlobalStylesFile(IProject project, SupportedPlatform platform)
        {
            return Path.Combine(GetThemeDirectory(project), GetPlatformDirectory(platform), MAIN_SCSS_FILE);
        }

        /// <summary>
        /// The theme settings of the current layout (3.0.0 and later).
        /// </summary>
        public static string GetGlobalWebSettingsFile(IProject project)
        {
            return Path.Combine(GetThemeDirectory(project), WEB_DIRECTORY, SETTINGS_FILE);
        }

        /// <summary>
        /// The theme settings as themes before 3.0.0 wrote them, directly in the theme directory.
        /// </summary>
        public static string GetOldThemeSettingsFile(IProject project, SupportedPlatform platform)
        {
            return Path.Combine(GetThemeDirectory(project), platform == SupportedPlatform.Native ? OLD_NATIVE_SETTINGS_FILE : SETTINGS_FILE);
        }

        /// <summary>
        /// The places where a theme before 3.0.0 kept its manifest, the first one first.
        /// </summary>
        public static IEnumerable<string> GetOldThemeManifestFile(IProject project, SupportedPlatform platform)
        {
            var styles = Path.Combine(GetThemeDirectory(project), "styles", GetPlatformDirectory(platform));
            yield return Path.Combine(styles, "sass", "core", MANIFEST_FILE);
            yield return Path.Combine(styles, "core", MANIFEST_FILE);
        }

        public static string GetStylesFile(IModule module, SupportedPlatform platform)
        {
            return Path.Combine(GetModuleThemeSourceDirectory(module.GetProject().ProjectDir, module.Name), GetPlatformDirectory(platform), MAIN_SCSS_FILE);
        }

        public static string GetDesignPropertiesFile(IModule module, SupportedPlatform platform)
        {
            return Path.Combine(GetModuleThemeSourceDirectory(module.GetProject().ProjectDir, module.Name), GetPlatformDirectory(platform), DESIGN_PROPERTIES_FILE);
        }

        public static string GetVersionFile(string projectDir, string moduleName)
        {
            return Path.Combine(GetModuleThemeSourceDirectory(projectDir, moduleName), VERSION_FILE);
        }
    }
}
