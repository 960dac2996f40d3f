/*
 * Suppression checker used when no project is open. It suppresses nothing and ignores settings
 * loads.
 */
using Zenranix.Modeler.Core;
using Zenranix.Modeler.ObleVio.StaticAssist.StaticCodeAnalysis.Interfaces;

namespace Zenranix.Modeler.ObleVio.StaticAssist.StaticCodeAnalysis
{
    internal class NoOpStaticAssistSuppressionChecker : IStaticAssistSuppressionChecker
    {
        public bool IsSuppressed(StaticCodeAnalysisProblem problem)
        {
            return false;
        }

        public void LoadSettings(IProject project)
        {
        }

        public StaticCodeAnalysisProblem FilterLocations(StaticCodeAnalysisProblem p)
        {
            // Returns the same problem instance unchanged rather than building a filtered copy.
            return p;
        }

        public bool IsUseCaseSuppressed(string code)
        {
            return false;
        }
    }
}
