/*
 * Keeps one performance-bot configuration and passes suppression and disabled-best-practice
 * additions and removals straight to it. Until LoadSettings runs, all edits go to a freshly
 * constructed default configuration.
 */
using Zenranix.Modeler.Core;
using Zenranix.Modeler.ObleVio.PerformanceBot.Serialization.Configuration;
using Zenranix.Modeler.ObleVio.StaticAssist.StaticCodeAnalysis.Interfaces;
using Zenranix.Modeler.ProjectUserSettings;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.ObleVio.StaticAssist.StaticCodeAnalysis
{
    [Service]
    internal class FilterPersistenceController : IFilterPersistenceController
    {
        /// <summary>
        /// Starts as an empty default so calls made before LoadSettings have an object to work on.
        /// </summary>
        private PerformanceBotConfiguration settings = new PerformanceBotConfiguration();

        public IPerformanceBotConfiguration PerformanceBotConfiguration()
        {
            return settings;
        }

        public void LoadSettings(IProjectUserSettingsManager projectUserSettingsManager, IProject project)
        {
            // Replaces the held instance, so anything added to the previous instance is no longer
            // reachable through this controller.
            settings = projectUserSettingsManager.GetPart<PerformanceBotConfiguration>(project);
        }

        public void AddSuppression(StaticAssistSuppression suppression)
        {
            settings.AddSuppression(suppression);
        }

        public void RemoveSuppression(StaticAssistSuppression suppression)
        {
            settings.RemoveSuppression(suppression);
        }

        public void AddDisabledBestPractices(string disabledBestPractice)
        {
            settings.AddDisabledBestPractices(disabledBestPractice);
        }

        public void RemoveDisabledBestPractices(string disabledBestPractice)
        {
            settings.RemoveDisabledBestPractices(disabledBestPractice);
        }
    }
}
