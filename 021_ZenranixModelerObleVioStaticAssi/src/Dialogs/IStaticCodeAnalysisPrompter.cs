/*
 * Declares the two prompts of a fix flow, offering a recommended fix and then reporting it, both
 * shown through dialogs the caller passes in.
 */
using System.Dynamic;
using Zenranix.Modeler.ObleVio.StaticAssist.StaticCodeAnalysis.Interfaces;
using Zenranix.Modeler.ObleVio.StaticAssist.StaticCodeAnalysis.Interfaces.Fixers;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.ObleVio.StaticAssist.StaticCodeAnalysis.View.Dialogs
{
    interface IStaticCodeAnalysisPrompter
    {
        Option<IStaticCodeAnalysisFixer> AskUserToApplyRecommendedFix(StaticCodeAnalysisProblem problem, IStaticCodeAnalysisDialogs dialogs);
        bool ShowProblemWasFixedAndAskToShow(string fixSummary, IStaticCodeAnalysisDialogs dialogs);
    }
}
