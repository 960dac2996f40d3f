/*
 * Central table of file and directory names for the modern web client, plus helpers that combine
 * them with a project's paths. Deployed output sits under DeploymentDir/modern-web, while widget
 * sources stay under ProjectDir; callers get paths from here rather than assembling them by hand.
 */
namespace Zenranix.Modeler.WebUI.Export.Web
{
	using System.IO;
	using Zenranix.Modeler.Core;

	public static class ModernWebUILocations
	{
		public const string ROOT_PACKAGE_NAME = "zenranix-web";

		public const string WEB_APP_MANIFEST_OVERRIDES_FILE = "manifest-overrides.webmanifest";

		public const string WIDGETS_DIRECTORY = "widgets";

		public const string WEB_DIRECTORY = "modern-web";

		public const string IMAGE_DIRECTORY = "img";

		public const string LAYOUTS_DIRECTORY = "layouts";

		public const string PAGES_DIRECTORY = "pages";

		public const string NANOFLOWS_DIRECTORY = "nanoflows";

		public const string WIDGETS_CONFIG_FILE = "widgets.config.json";

		public const string RESOURCES_FILE = "resources.zip";

		private const string MOBILE_WIDGETS_DIRECTORY = "mobile";

		private const string CHECK_WIDGETS_DIRECTORY = "check-widgets";

		/// <summary>
		/// Root of every deployed web asset; the manifest-overrides, widgets, img, nanoflows,
		/// layouts and pages helpers all nest under it, for example DeploymentDir "deployment"
		/// gives "deployment/modern-web/pages" for pages.
		/// </summary>
		public static string GetDeploymentDirectory(IProject project)
		{
			return Path.Combine(project.DeploymentDir, WEB_DIRECTORY);
		}

		/// <summary>
		/// Source widgets directory under ProjectDir, not the deployment tree, so it differs from
		/// GetWidgetsDeploymentDirectory even though both end in "widgets".
		/// </summary>
		public static string GetWidgetsDirectory(IProject project)
		{
			return Path.Combine(project.ProjectDir, WIDGETS_DIRECTORY);
		}

		public static string GetWebAppManifestOverridesFile(IProject project)
		{
			return Path.Combine(GetDeploymentDirectory(project), WEB_APP_MANIFEST_OVERRIDES_FILE);
		}

		public static string GetWidgetsDeploymentDirectory(IProject project)
		{
			return Path.Combine(GetDeploymentDirectory(project), WIDGETS_DIRECTORY);
		}

		public static string GetImageDeploymentDirectory(IProject project)
		{
			return Path.Combine(GetDeploymentDirectory(project), IMAGE_DIRECTORY);
		}

		/// <summary>
		/// Unlike its neighbours, this deployment path has no "Deployment" in its name, yet it
		/// still resolves under the modern-web root.
		/// </summary>
		public static string GetNanoflowsDirectory(IProject project)
		{
			return Path.Combine(GetDeploymentDirectory(project), NANOFLOWS_DIRECTORY);
		}

		public static string GetLayoutsDeploymentDirectory(IProject project)
		{
			return Path.Combine(GetDeploymentDirectory(project), LAYOUTS_DIRECTORY);
		}

		public static string GetPagesDeploymentDirectory(IProject project)
		{
			return Path.Combine(GetDeploymentDirectory(project), PAGES_DIRECTORY);
		}

		/// <summary>
		/// Mobile widgets sit one level inside the project widgets folder, giving
		/// ProjectDir/widgets/mobile.
		/// </summary>
		public static string GetMobileWidgetsDirectory(IProject project)
		{
			return Path.Combine(project.ProjectDir, WIDGETS_DIRECTORY, MOBILE_WIDGETS_DIRECTORY);
		}

		/// <summary>
		/// This log path skips the modern-web root and goes straight to
		/// DeploymentDir/log/check-widgets.
		/// </summary>
		public static string GetCheckWidgetsLogDirectory(IProject project)
		{
			return Path.Combine(project.DeploymentDir, "log", CHECK_WIDGETS_DIRECTORY);
		}
	}
}
