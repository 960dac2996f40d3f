using System.Collections.Generic;

namespace Zenranix.Modeler.ObleVio.StaticAssist.StaticCodeAnalysis.Interfaces
{
    /// <summary>
    /// Pairs the problems found with a map from problem code to its description. The constructor
    /// keeps the references it is given, so neither is copied.
    /// </summary>
    public class StaticCodeAnalysisResult
    {
        public readonly IEnumerable<StaticCodeAnalysisProblem> Problems;
        public readonly IDictionary<string, string> CodeToCodeDescriptionMap;

        public StaticCodeAnalysisResult(IEnumerable<StaticCodeAnalysisProblem> problems, IDictionary<string, string> codeToCodeDescriptionMap)
        {
            Problems = problems;
            CodeToCodeDescriptionMap = codeToCodeDescriptionMap;
        }
    }
}
