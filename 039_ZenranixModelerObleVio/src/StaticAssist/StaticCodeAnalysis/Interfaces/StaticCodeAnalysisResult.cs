/*
 * Bundles the output of a recommendations run: the recommendations, a map from code to description
 * and a second set of recommendations named non-filtered.
 */
using System.Collections.Generic;

namespace Zenranix.Modeler.ObleVio.StaticAssist.StaticCodeAnalysis.Interfaces
{
    public class StaticCodeAnalysisResult
    {
        public readonly IEnumerable<PerformanceBotRecommendation> Problems;
        public readonly IDictionary<string, string> CodeToCodeDescriptionMap;
        public readonly IEnumerable<PerformanceBotRecommendation> NonFilteredProblems;

        /// <summary>
        /// Stores the references it is given without copying them, so later changes to the passed
        /// dictionary show through CodeToCodeDescriptionMap.
        /// </summary>
        public StaticCodeAnalysisResult(
            IEnumerable<PerformanceBotRecommendation> problems,
            IDictionary<string, string> codeToCodeDescriptionMap,
            IEnumerable<PerformanceBotRecommendation> nonFilteredProblems)
        {
            Problems = problems;
            CodeToCodeDescriptionMap = codeToCodeDescriptionMap;
            NonFilteredProblems = nonFilteredProblems;
        }
    }
}
