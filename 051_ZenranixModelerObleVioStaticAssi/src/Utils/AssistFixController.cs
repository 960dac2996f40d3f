/*
 * Runs one automatic fix for a recommendation and reports on it. FixTheProblemAsync marks the
 * status bar busy and awaits the analysis controller's FixAsync with an updater made for the
 * current project. It then logs the fix to analytics with the inspection id and asks the prompter
 * whether to show the problem; if the answer is yes, the cause location is opened on the GUI
 * thread. The status bar is reset in a finally block, whether the fix succeeds or throws.
 */
using System.Threading.Tasks;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Operations;
using Zenranix.Modeler.ObleVio.StaticAssist.StaticCodeAnalysis.Interfaces;
using Zenranix.Modeler.ObleVio.StaticAssist.StaticCodeAnalysis.Interfaces.Fixers;
using Zenranix.Modeler.ObleVio.StaticAssist.StaticCodeAnalysis.View.Dialogs;
using Zenranix.Modeler.ObleVio.PerformanceBot.Analytics;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Core.Gui;
using Zenranix.Modeler.ObleVio.PerformanceBot.Interfaces;

namespace Zenranix.Modeler.ObleVio.StaticAssist.StaticCodeAnalysis.View.Utils
{
    [Service]
    internal class AssistFixController : IAssistFixController
    {
        private readonly IStaticCodeAnalysisController assistController;
        private readonly IUpdaterFactory updaterFactory;
        private readonly IStatusBarController statusBarController;
        private readonly IProjectManager projectManager;
        private readonly IStaticCodeAnalysisPrompter staticCodeAnalysisPrompter;
        private readonly IGuiThreadExecutor guiThreadExecutor;
        private readonly IPerformanceBotAnalyticsManager analyticsManager;

        public AssistFixController(IStaticCodeAnalysisController assistController,
            IUpdaterFactory updaterFactory, IStatusBarController statusBarController, 
            IProjectManager projectManager, IStaticCodeAnalysisPrompter staticCodeAnalysisPrompter, 
            IGuiThreadExecutor guiThreadExecutor, IPerformanceBotAnalyticsManagerFactory analyticsManagerFactory)
        {
            this.assistController = assistController;
            this.updaterFactory = updaterFactory;
            this.statusBarController = statusBarController;
            this.projectManager = projectManager;
            this.staticCodeAnalysisPrompter = staticCodeAnalysisPrompter;
            this.guiThreadExecutor = guiThreadExecutor;
            this.analyticsManager = analyticsManagerFactory.Create();

        }

        public async Task FixTheProblemAsync(IStaticCodeAnalysisFixer fixer, PerformanceBotRecommendation recommendation, InspectionIdHolder inspectionIdHolder)
        {
            this.statusBarController.OnStartWorking("Fixing");
            try
            {
                // A new updater is created for each fix, bound to the project the manager holds at
                // that moment.
                var actuallyAppliedFix = await this.assistController.FixAsync(fixer, recommendation, this.updaterFactory.Create(this.projectManager.Project));
                // Logging happens only after FixAsync completes; if it throws, nothing is logged
                // and the exception passes on after the status bar reset.
                this.analyticsManager.LogNewlyAutoFixedIssue(recommendation, inspectionIdHolder.InspectionId);
                if (this.staticCodeAnalysisPrompter.ShowProblemWasFixedAndAskToShow(actuallyAppliedFix.Summary))
                {
                    // GoTo goes through the GUI thread executor because the code after an await
                    // need not run on that thread.
                    guiThreadExecutor.Execute(() =>
                    {
                        ShowMainProblemLocation(recommendation);
                    });
                }
            }
            finally
            {
                this.statusBarController.OnEndWorking();
            }
        }

        private void ShowMainProblemLocation(PerformanceBotRecommendation problem)
        {
            problem.CauseLocation.GoTo();
        }
    }
}
