using System.IO;
using Zenranix.Modeler.Core;

namespace Zenranix.Modeler.WebUI.Deployment.Native
{
    /// <summary>
    /// Builds the paths of the native client: the exported JavaScript under the deployment
    /// directory ("native"), the packager's configuration, caches, release bundles and logs.
    /// Every result comes from Path.Combine; no directory is created here.
    /// </summary>
    public static class NativeUILocations
    {
        public const string NATIVE_DIRECTORY = "native";
        public const string PAGES_DIRECTORY = "pages";
        public const string LAYOUTS_DIRECTORY = "layouts";
        public const string NANOFLOWS_DIRECTORY = "nanoflows";
        public const string IMAGES_DIRECTORY = "img";
        public const string WIDGETS_DIRECTORY = "widgets";
        public const string CACHE_DIRECTORY = "cache";
        public const string BUNDLE_DIRECTORY = "bundle";
        public const string INDEX_FILE = "index.js";
        public const string PACKAGER_CONFIG_FILE = "metro.config.js";
        public const string REACT_NATIVE_CONFIG_FILE = "react-native.config.js";
        public const string NATIVE_DEPENDENCIES_FILE = "native-dependencies.json";
        private const string LOG_DIRECTORY = "log";

        /// <summary>
        /// Root of the native output; for a deployment directory "deploy" this is "deploy\native".
        /// </summary>
        public static string GetDeploymentDirectory(IProject project)
        {
            return Path.Combine(project.DeploymentDir, NATIVE_DIRECTORY);
        }

        public static string GetPagesDirectory(IProject project)
        {
            return Path.Combine(GetDeploymentDirectory(project), PAGES_DIRECTORY);
        }

        public static string GetLayoutsDirectory(IProject project)
        {
            return Path.Combine(GetDeploymentDirectory(project), LAYOUTS_DIRECTORY);
        }

        public static string GetNanoflowsDirectory(IProject project)
        {
            return Path.Combine(GetDeploymentDirectory(project), NANOFLOWS_DIRECTORY);
        }

        public static string GetImagesDirectory(IProject project)
        {
            return Path.Combine(GetDeploymentDirectory(project), IMAGES_DIRECTORY);
        }

        public static string GetWidgetsDirectory(IProject project)
        {
            return Path.Combine(GetDeploymentDirectory(project), WIDGETS_DIRECTORY);
        }

        /// <summary>
        /// The entry file the exporter writes and the packager bundles from.
        /// </summary>
        public static string GetIndexFilePath(IProject project)
        {
            return Path.Combine(GetDeploymentDirectory(project), INDEX_FILE);
        }

        public static string GetPackagerConfigFilePath(IProject project)
        {
            return Path.Combine(GetDeploymentDirectory(project), PACKAGER_CONFIG_FILE);
        }

        public static string GetReactNativeConfigFilePath(IProject project)
        {
            return Path.Combine(GetDeploymentDirectory(project), REACT_NATIVE_CONFIG_FILE);
        }

        public static string GetNativeDependenciesFilePath(IProject project)
        {
            return Path.Combine(GetDeploymentDirectory(project), NATIVE_DEPENDENCIES_FILE);
        }

        /// <summary>
        /// The serving packager's cache, shared by the platforms.
        /// </summary>
        public static string GetCacheDirectory(IProject project)
        {
            return Path.Combine(GetDeploymentDirectory(project), CACHE_DIRECTORY);
        }

        /// <summary>
        /// A release bundle's cache, one per platform ("ios", "android"), so the two bundles never
        /// share cached transforms.
        /// </summary>
        public static string GetCacheDirectory(IProject project, string platform)
        {
            return Path.Combine(GetCacheDirectory(project), platform);
        }

        /// <summary>
        /// iOS writes the bundle and its assets into this one directory.
        /// </summary>
        public static string GetIOSReleaseBundleDirectory(IProject project)
        {
            return Path.Combine(GetDeploymentDirectory(project), BUNDLE_DIRECTORY, "ios");
        }

        /// <summary>
        /// Android's release directory, the directory the bundle is written to ("assets") and the
        /// resource directory its assets go to ("res").
        /// </summary>
        public static (string releaseBundleDirectory, string assetsDirectory, string resDirectory) GetAndroidReleaseBundleDirectories(IProject project)
        {
            var releaseBundleDirectory = Path.Combine(GetDeploymentDirectory(project), BUNDLE_DIRECTORY, "android");
            return (releaseBundleDirectory, Path.Combine(releaseBundleDirectory, "assets"), Path.Combine(releaseBundleDirectory, "res"));
        }

        public static string GetPackagerServeLogFilePath(IProject project)
        {
            return Path.Combine(project.DeploymentDir, LOG_DIRECTORY, "packager-serve.log");
        }

        public static string GetPackagerBundleIOSLogFilePath(IProject project)
        {
            return Path.Combine(project.DeploymentDir, LOG_DIRECTORY, "packager-bundle-ios.log");
        }

        public static string GetPackagerBundleAndroidLogFilePath(IProject project)
        {
            return Path.Combine(project.DeploymentDir, LOG_DIRECTORY, "packager-bundle-android.log");
        }
    }
}
