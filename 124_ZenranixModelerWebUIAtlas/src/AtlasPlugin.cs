using Zenranix.Modeler.Core;
using Zenranix.Modeler.Plugins;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.WebUI.Atlas.DesignProperties;
using Zenranix.Modeler.WebUI.Theme;

namespace Zenranix.Modeler.WebUI.Atlas
{
    /// <summary>
    /// Loads the theme of the app that is opened (the modules' theme settings, then the design
    /// properties and settings of the theme, which take the modules' exclusions) and empties it when
    /// the app is closed; nothing else reloads them.
    /// </summary>
    [Service]
    internal class AtlasPlugin : PluginBase<AtlasPlugin>
    {
        private readonly IModuleThemeSettingsManager moduleThemeSettingsManager;
        private readonly IThemeSettingsManagerInternal themeSettingsManager;

        public AtlasPlugin(IModuleThemeSettingsManager moduleThemeSettingsManager, IThemeSettingsManagerInternal themeSettingsManager)
        {
            this.moduleThemeSettingsManager = moduleThemeSettingsManager;
            this.themeSettingsManager = themeSettingsManager;
        }

        public override void HandleProjectOpened(IProject project) => Reload(project);

        public override void HandleProjectClosed(IProject project) => Reload(null);

        private void Reload(IProject project)
        {
            // What can't be read stays in the theme settings manager's Problems.
            moduleThemeSettingsManager.Reload(project);
            themeSettingsManager.Reload(project);
            themeSettingsManager.RaiseThemeChanged();
        }
    }
}
