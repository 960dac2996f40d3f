/*
 * Holds whether a fix was applied and which recommendations were read.
 */
using System.Collections.Generic;

namespace Zenranix.Modeler.ObleVio.StaticAssist.StaticCodeAnalysis.View.Dialogs
{
    public class RecommendationsL2Result
    {
        public bool DidApplyFix { get; set; }
        public IEnumerable<Interfaces.PerformanceBotRecommendation> RecommendationsRead { get; set; }
    }
}
