/*
 * Saves the project user settings on request by passing the call to the settings manager it
 * receives through its constructor, which is the only state it holds.
 */
using Zenranix.Common;
using Zenranix.Modeler.ProjectUserSettings;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.ObleVio.StaticAssist.StaticCodeAnalysis.Persistence
{
    [Service]
    class PersistenceController : Interfaces.IPersistenceController
    {
        private readonly IProjectUserSettingsManager projectUserSettingsManager;

        public PersistenceController([NotNull]IProjectUserSettingsManager projectUserSettingsManager)
        {
            this.projectUserSettingsManager = projectUserSettingsManager;
        }

        public void SaveSettings()
        {
            projectUserSettingsManager.SaveSettings();
        }

    }
}
