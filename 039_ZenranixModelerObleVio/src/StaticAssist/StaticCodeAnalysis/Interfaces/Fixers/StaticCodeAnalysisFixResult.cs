/*
 * Carries the summary text that a fixer returns from Fix; the text is set once, in the
 * constructor.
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
