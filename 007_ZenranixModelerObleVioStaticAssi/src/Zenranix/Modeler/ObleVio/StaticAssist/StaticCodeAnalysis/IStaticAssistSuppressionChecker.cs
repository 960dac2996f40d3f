/*
 * Declares suppression checks: LoadSettings takes a project, IsSuppressed and IsUseCaseSuppressed
 * test a problem or a code, and FilterLocations returns a problem for the given one.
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
        bool IsUseCaseSuppressed(string code);
    }
}
