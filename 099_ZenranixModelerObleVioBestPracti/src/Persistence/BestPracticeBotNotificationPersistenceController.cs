/*
 * Reads and writes the per-project flag that records whether the recommendations notification has
 * been shown. The configuration part is looked up through the currently open project on every
 * access, so the flag always follows whichever project is open at that moment.
 */
using Zenranix.Modeler.Core;
using Zenranix.Modeler.ObleVio.BestPracticeBot.Interfaces;
using Zenranix.Modeler.ObleVio.PerformanceBot.Serialization.Configuration;
using Zenranix.Modeler.ProjectUserSettings;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.ObleVio.BestPracticeBot.Persistence;

[Service]
internal class BestPracticeBotNotificationPersistenceController : IBestPracticeBotNotificationPersistenceController
{
    private IProjectUserSettingsManager projectUserSettingsManager;
    /// <summary>
    /// Evaluated on each use rather than cached, so it follows projectManager.Project after
    /// projects are switched.
    /// </summary>
    private PerformanceBotConfiguration PerformanceBotConfiguration => projectUserSettingsManager.GetPart<PerformanceBotConfiguration>(projectManager.Project);
    private IProjectManager projectManager;

    public BestPracticeBotNotificationPersistenceController(IProjectUserSettingsManager projectUserSettingsManager, IProjectManager projectManager)
    {
        this.projectUserSettingsManager = projectUserSettingsManager;
        this.projectManager = projectManager;
    }


    public bool HasShownRecommendationsNotificationForThisApp()
    {
        return PerformanceBotConfiguration.HasShownRecommendationsNotificationForThisApp;
    }

    public void MarkRecommendationsNotificationAsShown()
    {
        // The flag is set on the settings part object, and reads made later through the same
        // lookup see the new value.
        PerformanceBotConfiguration.HasShownRecommendationsNotificationForThisApp = true;
    }

    public void MarkRecommendationsNotificationAsNotShown()
    {
        PerformanceBotConfiguration.HasShownRecommendationsNotificationForThisApp = false;
    }
}
