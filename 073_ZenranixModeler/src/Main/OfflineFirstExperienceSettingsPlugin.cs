/*
 * Plugin that forces two settings at initialization when the offline-first experience is enabled:
 * private version control on and the assist feature off. The project lifecycle hooks do nothing.
 */
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Plugins;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Main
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

        public void Init(IModelerCore modelerCore)
        {
            // When the experience is disabled, the settings are left as they are. Only the
            // in-memory Settings object is changed, and this method does not call SaveSettings.
            if (this.offlineFirstExperience.Enabled)
            {
                var settings = this.modelerSettingsManager.Settings;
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

        public void HandleProjectStructureChanged()
        {
        }
    }
}
