/*
 * Carries the summary text a fixer returns from Fix, set once in the constructor.
 */
namespace Zenranix.Modeler.ObleVio.StaticAssist.StaticCodeAnalysis.Interfaces.Fixers
{
    public class StaticCodeAnalysisFixResult
    {
        public readonly string Summary;

        public StaticCodeAnalysisFixResult(string summary)
        {
            Summary = summary;
        }
    }
}
