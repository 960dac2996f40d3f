/*
 * A plugin whose only work happens in Init: when the offline-first experience is enabled, it sets
 * EnablePrivateVersionControl to true and EnableZenranixAssist to false in the modeler settings.
 * The project lifecycle handlers are empty, so nothing is reapplied when projects open, close or
 * change.
 */
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Main;
using Zenranix.Modeler.Plugins;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Settings
{
    [Service]
    internal class OfflineFirstExperienceSettingsPlugin : IPlugin
    {
        private readonly IModelerSettingsManager modelerSettingsManager;
        private readonly IOfflineFirstExperience offlineFirstExperience;

        public OfflineFirstExperienceSettingsPlugin(IModelerSettingsManager modelerSettingsManager, IOfflineFirstExperience offlineFirstExperience)
        {
            this.modelerSettingsManager = modelerSettingsManager;
            this.offlineFirstExperience = offlineFirstExperience;
        }

        public void Init()
        {
            if (offlineFirstExperience.Enabled)
            {
                // Writes go straight to the shared Settings object, and nothing here restores the
                // previous values.
                var settings = modelerSettingsManager.Settings;
                settings.EnablePrivateVersionControl = true;
                settings.EnableZenranixAssist = false;
            }
        }

        public void HandleProjectOpened(IProject project)
        {
        }

        public void HandleProjectClosed(IProject project)
        {
        }

        public void HandleProjectStructureChanged(IProject project)
        {
        }
    }
}
