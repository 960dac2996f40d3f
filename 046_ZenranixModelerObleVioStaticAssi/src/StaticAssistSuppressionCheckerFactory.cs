/*
 * Chooses the suppression checker to use. It returns the no-op checker when no project is open and
 * otherwise a real checker bound to the current project's user settings.
 */
using Zenranix.Modeler.Core;
using Zenranix.Modeler.ObleVio.StaticAssist.StaticCodeAnalysis.Interfaces;
using Zenranix.Modeler.ProjectUserSettings;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.ObleVio.StaticAssist.StaticCodeAnalysis
{
    [Service]
    public class StaticAssistSuppressionCheckerFactory : IStaticAssistSuppressionCheckerFactory
    {
        private readonly IProjectUserSettingsManager projectUserSettingsManager;
        private readonly IProjectManager projectManager;

        public StaticAssistSuppressionCheckerFactory(IProjectUserSettingsManager projectUserSettingsManager, IProjectManager projectManager)
        {
            this.projectUserSettingsManager = projectUserSettingsManager;
            this.projectManager = projectManager;
        }

        public IStaticAssistSuppressionChecker Create()
        {
            // Checked at creation time only; a project opened later does not replace an already
            // created no-op checker.
            if (projectManager.Project is null)
            {
                return new NoOpStaticAssistSuppressionChecker();
            }

            // The real checker reads the project's configuration in its constructor, so this call
            // touches the settings manager immediately.
            return new StaticAssistSuppressionChecker(projectUserSettingsManager, projectManager);
        }
    }
}
