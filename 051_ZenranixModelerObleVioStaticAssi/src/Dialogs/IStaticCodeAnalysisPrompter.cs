/*
 * The user-facing prompts that drive fixing recommendations. These include asking whether to apply
 * a fix for one or many problems, confirming a completed fix, opening the configuration dialog for
 * a project, and showing warnings. The multi-recommendation variant is asynchronous and is handed
 * the fix controller and inspection-id holder.
 */
namespace Zenranix.Modeler.ObleVio.StaticAssist.StaticCodeAnalysis.View.Dialogs
{
    using System.Collections.Generic;
    using System.Threading.Tasks;
    using Zenranix.Modeler.Core;
    using Zenranix.Modeler.ObleVio.PerformanceBot.Interfaces;
    using Zenranix.Modeler.ObleVio.StaticAssist.StaticCodeAnalysis.Interfaces;
    using Zenranix.Modeler.ObleVio.StaticAssist.StaticCodeAnalysis.Interfaces.Fixers;
    using Zenranix.Modeler.ObleVio.StaticAssist.StaticCodeAnalysis.View.Utils;

    public interface IStaticCodeAnalysisPrompter
    {
        /// <summary>
        /// The fixer is returned as an `Option`, so callers must handle the case where no fixer
        /// comes back.
        /// </summary>
        Zenranix.Modeler.Utility.Option<IStaticCodeAnalysisFixer> AskUserToApplyRecommendedFix(PerformanceBotRecommendation problem, bool hasErrors);

        Task<RecommendationsL2Result> AskUserToApplyFixForRecommendationsAsync(IEnumerable<PerformanceBotRecommendation> recommendations, bool hasErrors, IAssistFixController fixController, InspectionIdHolder inspectionIdHolder);

        /// <summary>
        /// Receives the summary text of the fix and returns the user's yes/no answer as a `bool`.
        /// </summary>
        bool ShowProblemWasFixedAndAskToShow(string fixSummary);

        bool ShowPerformanceBotConfigurationDialog(IProject project);

        void ShowWarningDialog(string title, string message);
    }
}
