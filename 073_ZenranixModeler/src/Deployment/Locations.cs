/*
 * Folder names and path builders used by deployment. Install-level paths hang off the parent of
 * the application's base directory, while project paths hang off IProject.ProjectDir or
 * IProject.DeploymentDir. Every path is recomputed on each access, and nothing is created on disk.
 * The relativeToProjectDir flag on several getters drops the project directory, so the result is
 * relative.
 */
using System;
using System.IO;
using Zenranix.Common;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Main;

namespace Zenranix.Modeler.Deployment
{
    public static class Locations
    {
        public const string JAVA_SOURCE_DIRECTORY_NAME = "javasource";
        public const string JAVASCRIPT_SOURCE_DIRECTORY_NAME = "javascriptsource";

        public const string USER_LIB_DIRECTORY_NAME = "userlib";
        public const string RESOURCES_DIRECTORY_NAME = "resources";

        public const string DEPLOYMENT_DIRECTORY_NAME = "deployment";

        public const string PACKAGES_DIRECTORY_NAME = "packages";
        public const string PROXIES_SUB_DIRECTORY_NAME = "proxies";
        public const string SYSTEM_JAVA_SOURCE_SUB_DIRECTORY_NAME = "system";

        public const string NODE_MODULES_DIRECTORY_NAME = "node_modules";

        public const string MODEL_DIRECTORY_NAME = "model";
        public const string LIB_DIRECTORY_NAME = "lib";
        public const string DATA_DIRECTORY_NAME = "data";
        public const string RUN_DIRECTORY_NAME = "run";
        public const string LOG_DIRECTORY_NAME = "log";
        public const string NATIVE_MOBILE_DIRECTORY_NAME = "nativemobile";
        public const string NATIVE_MOBILE_BUILDS_DIRECTORY_NAME = "builds";
        public const string THEME_CACHE_DIRECTORY_NAME = "theme-cache";

        private const string TMP_DIRECTORY_NAME = "tmp";

        /// <summary>
        /// One level above the running application's base directory.
        /// </summary>
        public static string ZenranixInstallDir => new DirectoryInfo(AppDomain.CurrentDomain.BaseDirectory).Parent.FullName;

        /// <summary>
        /// ModelerDir is already rooted, so Path.Combine ignores ZenranixInstallDir here. The same
        /// holds for the paths below that are built on ModelerDir.
        /// </summary>
        public static string DeploymentConfigFile => Path.Combine(ZenranixInstallDir, ModelerDir, "deployconfig.json");

        public static string RuntimeDir => Path.Combine(ZenranixInstallDir, "runtime");

        public static string ModelerDir => Path.Combine(ZenranixInstallDir, "modeler");

        public static string TorreTixExePath => Path.Combine(ZenranixInstallDir, ModelerDir, "torretix.exe");

        public static string TemplatesDir => Path.Combine(ZenranixInstallDir, ModelerDir, "runtemplates");

        public static string ToolsDir => Path.Combine(ZenranixInstallDir, ModelerDir, "tools");

        /// <summary>
        /// Example: DeploymentDir "D:\app\deployment" with "b1" gives
        /// "D:\app\deployment\model\bundles\b1".
        /// </summary>
        public static string GetProjectBundlePath([NotNull] IProject project, string bundleFileName)
        {
            return Path.Combine(project.DeploymentDir, MODEL_DIRECTORY_NAME, "bundles", bundleFileName);
        }

        public static string GetJavaSourceDirectory([NotNull] IProject project, bool relativeToProjectDir = false)
        {
            // With relativeToProjectDir true, Path.Combine skips the empty first part and returns
            // just "javasource"; otherwise the result is ProjectDir\javasource.
            return Path.Combine(relativeToProjectDir ? "" : project.ProjectDir, JAVA_SOURCE_DIRECTORY_NAME);
        }

        /// <summary>
        /// Gets the path to the directory that contains JavaScript source files for the given project.
        /// </summary>
        public static string GetJavaScriptSourceDirectory([NotNull] IProject project, bool relativeToProjectDir = false)
        {
            return Path.Combine(relativeToProjectDir ? "" : project.ProjectDir, JAVASCRIPT_SOURCE_DIRECTORY_NAME);
        }

        public static string GetJavaHomeDir(ModelerSettings settings)
        {
            // Looks up the JDK registered under the default Java version key and returns null when
            // none is configured.
            return settings.JdkLocations.TryGetValue(Settings.RuntimeSettings.DEFAULT_JAVA_VERSION, out var jdkLocation) ? jdkLocation : null;
        }

        public static string GetJavaExePath(ModelerSettings settings)
        {
            // The executable is bin\javaw.exe under that JDK home.
            return Path.Combine(GetJavaHomeDir(settings), "bin", "javaw.exe");
        }

        /// <summary>
        /// The module's container serves as the project, and the folder name is the module name
        /// lower-cased invariantly, so "MyModule" becomes javasource\mymodule.
        /// </summary>
        public static string GetModuleJavaDirectory([NotNull] IModule module, bool relativeToProjectDir)
        {
            return Path.Combine(
                Locations.GetJavaSourceDirectory(module.Container, relativeToProjectDir),
                module.Name.ToLowerInvariant());
        }

        public static string GetResourcesDirectory([NotNull] IProject project, bool relativeToProjectDir = false)
        {
            return Path.Combine(relativeToProjectDir ? "" : project.ProjectDir, RESOURCES_DIRECTORY_NAME);
        }

        public static string GetUserLibDirectory([NotNull] IProject project, bool relativeToProjectDir = false)
        {
            return Path.Combine(relativeToProjectDir ? "" : project.ProjectDir, USER_LIB_DIRECTORY_NAME);
        }

        /// <summary>
        /// Deployment-level tmp folder, distinct from the data\tmp folder of GetJavaTempDirectory.
        /// </summary>
        public static string GetTempDirectory(IProject project)
        {
            return Path.Combine(project.DeploymentDir, TMP_DIRECTORY_NAME);
        }

        public static string GetJavaTempDirectory(IProject project)
        {
            return Path.Combine(project.DeploymentDir, DATA_DIRECTORY_NAME, TMP_DIRECTORY_NAME);
        }

        /// <summary>
        /// Per-user folder under local application data, independent of both the install and the
        /// project.
        /// </summary>
        public static string NativeAppBuilderDirectory
        {
            get
            {
                var localAppDataDir = Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData);
                return Path.Combine(localAppDataDir, "Zenranix Builder");
            }
        }
        public static string NativeAppBuilderExePath => Path.Combine(NativeAppBuilderDirectory, "Builder.exe");

        /// <summary>
        /// Any path starting with the platform directory separator counts as a network path; other
        /// paths are judged by the DriveType of their root.
        /// </summary>
        public static bool IsNetworkPath(string path)
        {
            if (path.StartsWith(System.IO.Path.DirectorySeparatorChar.ToString()))
            { //  UNC paths like "\\path" do not have a drive letter and is therefore considdered a network path
                return true;
            }
            return GetDriveInfo(path).DriveType == DriveType.Network;
        }

        private static DriveInfo GetDriveInfo(string path)
        {
            // The drive comes from the path's root, for example "C:\" for "C:\a\b".
            return new DriveInfo(Path.GetPathRoot(path));
        }
        
        /// <summary>
        /// Sits directly in the project directory, not under the deployment directory.
        /// </summary>
        public static string GetThemeCacheDirectory(IProject project)
        {
            return Path.Combine(project.ProjectDir, THEME_CACHE_DIRECTORY_NAME);
        }
    }
}
