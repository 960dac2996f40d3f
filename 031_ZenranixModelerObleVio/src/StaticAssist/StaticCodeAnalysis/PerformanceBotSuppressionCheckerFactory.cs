/*
 * Chooses the suppression checker for the current state. When no project is open, it returns the
 * no-op checker. Otherwise it returns a new checker that reads the open project's settings when
 * constructed.
 */
using Zenranix.Modeler.Core;
using Zenranix.Modeler.ObleVio.StaticAssist.StaticCodeAnalysis.Interfaces;
using Zenranix.Modeler.ProjectUserSettings;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.ObleVio.StaticAssist.StaticCodeAnalysis
{
    [Service]
    public class PerformanceBotSuppressionCheckerFactory : IPerformanceBotSuppressionCheckerFactory
    {
        private readonly IProjectUserSettingsManager projectUserSettingsManager;
        private readonly IProjectManager projectManager;

        public PerformanceBotSuppressionCheckerFactory(IProjectUserSettingsManager projectUserSettingsManager, IProjectManager projectManager)
        {
            this.projectUserSettingsManager = projectUserSettingsManager;
            this.projectManager = projectManager;
        }

        public IPerformanceBotSuppressionChecker Create()
        {
            // Every call builds a new instance, so a checker sees the settings as they were at
            // creation unless its LoadSettings is called.
            return projectManager.Project == null
                ? new NoOpPerformanceBotSuppressionChecker()
                : new PerformanceBotSuppressionChecker(projectUserSettingsManager, projectManager);
        }
    }
}
