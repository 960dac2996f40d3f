using Zenranix.Modeler.Core;
using Zenranix.Modeler.Utility.CommandLine;
using Zenranix.Modeler.Utility.DIContainer;
using Zenranix.Modeler.WebUI.Deployment.Web;
using Zenranix.Modeler.WebUI.Projects;

namespace Zenranix.Modeler.WebUI.Util
{
    /// <summary>
    /// Which web client a project is built for, read from the web UI settings' "use optimized
    /// client": No keeps the classic (Dojo) client, Yes the modern one, and migration mode builds the
    /// modern client while unsupported widgets only give warnings.
    /// </summary>
    public static class ModernWebClientUtil
    {
        public static bool IsModernClientEnabled(IProject project)
        {
            return project.Settings.GetWebUIPart().UseOptimizedClient != UseOptimizedClient.No;
        }

        public static bool IsMigrationModeEnabled(IProject project)
        {
            return project.Settings.GetWebUIPart().UseOptimizedClient == UseOptimizedClient.MigrationMode;
        }

        /// <summary>
        /// Widgets are generated, and old ones converted, as pluggable widgets for the modern
        /// client only.
        /// </summary>
        public static bool IsNewWidgetGenerationEnabled(IProject project)
        {
            return IsModernClientEnabled(project);
        }

        /// <summary>
        /// True when the program was started with --ignore-unsupported-widgets.
        /// </summary>
        public static bool ShouldIgnoreUnsupportedWidgets =>
            ServiceLocator.Resolve<IOptionProvider>().Options.IsOptionSpecified<IgnoreUnsupportedWidgetsOption>();
    }
}
