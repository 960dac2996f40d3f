using System.Collections.Generic;
using System.Linq;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Settings;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.WebUI.Forms.Common;
using Zenranix.Modeler.WebUI.Forms.Widgets.CustomWidgets;
using Zenranix.Modeler.WebUI.Themes;
using Zenranix.Modeler.WebUI.WidgetPackages;
using Zenranix.ModelSDK.Client;
using DIContainer = Zenranix.Modeler.Utility.DIContainer;

namespace Zenranix.Modeler.WebUI.Projects
{
    /// <summary>
    /// The web UI's own look-ups on a project and its settings (the web UI settings part; the
    /// navigation document in ProjectUtil.Navigation.cs).
    /// </summary>
    public static partial class ProjectUtil
    {
        public static WebUIProjectSettingsPart GetWebUIPart(this IProjectSettings projectSettings)
        {
            return projectSettings.SettingsParts.OfType<WebUIProjectSettingsPart>().First();
        }

        /// <summary>
        /// The widget packages of the widgets the project's documents use.
        /// </summary>
        public static IEnumerable<WidgetPackage> GetUsedWidgetPackages(this IProject project)
        {
            return GetPackagesOf(project.GetAllStorageObjects<CustomWidget>());
        }

        /// <summary>
        /// The widget packages of the widgets the project's documents for the platform use.
        /// </summary>
        public static IEnumerable<WidgetPackage> GetUsedWidgetPackages(this IProject project, SupportedPlatform platform)
        {
            return GetPackagesOf(project.GetAllStorageObjects<CustomWidget>().Where(widget => widget.GetPlatform() == platform));
        }

        /// <summary>
        /// The widget package manager, which holds the packages of the open project.
        /// </summary>
        public static IWidgetPackageManager GetWidgetPackageManager(this IProject project)
        {
            return DIContainer.ServiceLocator.ObsoleteResolve<IWidgetPackageManager>();
        }

        /// <summary>
        /// Reloads the widget packages of the project's widgets folder.
        /// </summary>
        public static void RefreshWidgetPackages(this IProject project)
        {
            project.GetWidgetPackageManager().RefreshPackages(project);
        }

        private static readonly ThemePackageManager themePackageManager = new ThemePackageManager();

        /// <summary>
        /// Lists again the theme packages (the .zip files of the project's "theme" folder).
        /// </summary>
        public static void RefreshThemePackages(IProject project)
        {
            themePackageManager.Refresh(System.IO.Path.Combine(project.ProjectDir, "theme"));
        }

        private static IEnumerable<WidgetPackage> GetPackagesOf(IEnumerable<CustomWidget> widgets)
        {
            var widgetIds = widgets.Select(widget => widget.Type?.WidgetId).Where(widgetId => widgetId != null).Distinct().ToList();
            return DIContainer.ServiceLocator.ObsoleteResolve<IWidgetPackageManager>().GetPackages(widgetIds);
        }
    }
}
