/*
 * Declares a checker that takes project settings through LoadSettings and answers whether a
 * problem or a best-practice code is suppressed, or returns a problem with filtered locations.
 */
using Zenranix.Modeler.Core;
using Zenranix.Modeler.ObleVio.StaticAssist.StaticCodeAnalysis.Interfaces;

namespace Zenranix.Modeler.ObleVio.StaticAssist.StaticCodeAnalysis
{
    public interface IStaticAssistSuppressionChecker
    {
        bool IsSuppressed(StaticCodeAnalysisProblem problem);
        void LoadSettings(IProject project);
        StaticCodeAnalysisProblem FilterLocations(StaticCodeAnalysisProblem p);
        bool IsBestPracticeSuppressed(string code);
    }
}
