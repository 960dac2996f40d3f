/*
 * Holds the project's static-assist configuration in memory and passes suppression and
 * disabled-use-case edits straight through to it. LoadSettings swaps in the stored configuration
 * for a project, and SaveSettings writes the current one back through the settings manager. Any
 * edits made before LoadSettings apply to the default instance and are discarded when it is
 * replaced.
 */
using Zenranix.Modeler.ObleVio.StaticAssist.StaticCodeAnalysis.Interfaces;
using Zenranix.Modeler.ProjectUserSettings;
using Newtonsoft.Json;

using Zenranix.Modeler.Core;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.Collections;
using Zenranix.Modeler.Utility.Logging;
using Zenranix.Modeler.ObleVio.StaticAssist.StaticCodeAnalysis.Configuration;

namespace Zenranix.Modeler.ObleVio.StaticAssist.StaticCodeAnalysis
{
     [Service()]
    internal class FilterPersistenceController : IFilterPersistenceController
    {
        public StaticAssistConfiguration StaticAssistConfiguration => settings;
        /// <summary>
        /// Starts as an empty configuration so the edit methods have an object to work on before
        /// any project is loaded.
        /// </summary>
        private StaticAssistConfiguration settings = new StaticAssistConfiguration();

        public void LoadSettings(IProjectUserSettingsManager projectUserSettingsManager, IProject project)
        {
            settings = projectUserSettingsManager.GetPart<StaticAssistConfiguration>(project);
        }

        public void SaveSettings(IProjectUserSettingsManager projectUserSettingsManager)
        {
            // Persists whatever configuration instance is current, including edits made since the
            // last load.
            projectUserSettingsManager.SerializePart(settings);
        }

        public void AddSuppression(StaticAssistSuppression suppression)
        {
            settings.AddSuppression(suppression);
        }

        public void RemoveSuppression(StaticAssistSuppression suppression)
        {
            settings.RemoveSuppression(suppression);
        }

        public void AddDisabledUseCase(string disabledUseCase)
        {
            settings.AddDisabledUseCase(disabledUseCase);
        }

        public void RemoveDisabledUseCase(string disabledUseCase)
        {
            settings.RemoveDisabledUseCase(disabledUseCase);
        }
    }
}
