using System.IO;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.WebUI.Deployment.Native;
using Zenranix.Modeler.WebUI.Export.Web;

namespace Zenranix.Modeler.WebUI.Deployment
{
    /// <summary>
    /// Builds the paths of the web client: its output under the deployment directory ("web"), the
    /// modern client's source output that is moved there, and the theme and widgets directories
    /// under the project directory. Every result comes from Path.Combine; no directory is created
    /// here.
    /// </summary>
    public static class WebUILocations
    {
        public const string WEB_DIRECTORY = "web";
        public const string DOJO_DIRECTORY = "dojo";
        public const string OTA_DIRECTORY = "ota";
        public const string THEME_DIRECTORY = "theme";
        public const string LOG_DIRECTORY = "log";
        public const string APP_BUNDLE_LOG_FILE = "bundle-web.log";

        /// <summary>
        /// Root of the deployed web client; for a deployment directory "deploy" this is
        /// "deploy\web".
        /// </summary>
        public static string GetDeploymentDirectory(IProject project)
        {
            return Path.Combine(project.DeploymentDir, WEB_DIRECTORY);
        }

        /// <summary>
        /// Where the modern client is exported before it is moved onto the web directory.
        /// </summary>
        public static string GetModernSourceDeploymentDirectory(IProject project)
        {
            return Path.Combine(project.DeploymentDir, ModernWebUILocations.WEB_DIRECTORY);
        }

        public static string GetDojoSourceDeploymentDirectory(IProject project)
        {
            return Path.Combine(GetDeploymentDirectory(project), DOJO_DIRECTORY);
        }

        public static string GetImageDeploymentDirectory(IProject project)
        {
            return Path.Combine(GetDeploymentDirectory(project), ModernWebUILocations.IMAGE_DIRECTORY);
        }

        public static string GetLayoutsDeploymentDirectory(IProject project)
        {
            return Path.Combine(GetDeploymentDirectory(project), ModernWebUILocations.LAYOUTS_DIRECTORY);
        }

        public static string GetPagesDeploymentDirectory(IProject project)
        {
            return Path.Combine(GetDeploymentDirectory(project), ModernWebUILocations.PAGES_DIRECTORY);
        }

        public static string GetNanoflowsDirectory(IProject project)
        {
            return Path.Combine(GetDeploymentDirectory(project), ModernWebUILocations.NANOFLOWS_DIRECTORY);
        }

        public static string GetWidgetsDeploymentDirectory(IProject project)
        {
            return Path.Combine(GetDeploymentDirectory(project), ModernWebUILocations.WIDGETS_DIRECTORY);
        }

        /// <summary>
        /// The native bundles published over the air are served by the web client, from "web\ota".
        /// </summary>
        public static string GetOTABundlesDirectory(IProject project)
        {
            return Path.Combine(GetDeploymentDirectory(project), OTA_DIRECTORY);
        }

        public static string GetNativeDeploymentDirectory(IProject project)
        {
            return NativeUILocations.GetDeploymentDirectory(project);
        }

        public static string GetAppBundleLogFilePath(IProject project)
        {
            return Path.Combine(project.DeploymentDir, LOG_DIRECTORY, APP_BUNDLE_LOG_FILE);
        }

        /// <summary>
        /// Widget packages (.mpk) live under the project directory, so they survive a clean
        /// redeploy.
        /// </summary>
        public static string GetWidgetsDirectory(IProject project)
        {
            return ModernWebUILocations.GetWidgetsDirectory(project);
        }

        public static string GetThemeDirectory(IProject project)
        {
            return Path.Combine(project.ProjectDir, THEME_DIRECTORY);
        }

        public static string GetThemeDir(IProject project)
        {
            return GetThemeDirectory(project);
        }
    }
}
